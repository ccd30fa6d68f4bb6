/*
 * Supplies the shared lifecycle, synchronization and error-display plumbing for page view models.
 * The hosting page calls OnPageAppearing and OnPageDisappearing, which track visibility, keep a
 * single subscription to entity ID change events and maintain the static
 * CurrentlyVisiblePageViewModel. Synchronization runs through PerformSynchronization, whose result
 * is turned into toasts or alerts by ShowSyncResult. DoWithTransactionAndValidationErrorHandling
 * wraps user actions in a time-entry transaction and shares the _holdingTransaction flag with the
 * sync call, so nested calls and a sync started inside an action reuse the outer transaction.
 */
using System;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.UI;
using CommonAppBaseNetStandard.Extensions;
using CommonAppBaseNetStandard.SyncManagers;
using FluentValidation;
using Simple.OData.Client;
using System.Linq;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.EntityServices;
using CommonAppBaseNetStandard.PlatformServices;
using CommonAppBaseNetStandard.EntityServices.Base;
using Xamarin.Forms;
using Task = System.Threading.Tasks.Task;

namespace CommonAppBaseNetStandard.ViewModels
{
	public abstract class PageViewModel : ViewModelBase, IPageViewModel
	{
		protected IAccountSettingsService<AccountSetting> _accountSettingsService;
		protected IInternetStatusService _internetStatusService;
		protected readonly EntityIDUpdatePublisher EntityIDUpdatePublisher;

		private readonly INotificationsService _notificationsService;

	    /// <summary>
	    /// Created per sync run and cleared afterwards; the progress dialog's cancel button cancels
	    /// whichever source is stored here when it is pressed.
	    /// </summary>
	    protected CancellationTokenSource _syncCancellationTokenSource;

        protected int AutoRefreshInterval { get; set; } = 1000;
		protected IDomainSyncManager _syncManager;
		/// <summary>
		/// True while DoWithTransactionAndValidationErrorHandling owns a transaction; nested calls
		/// see it and skip opening another, and it is passed on to the sync manager.
		/// </summary>
		private bool _holdingTransaction;

		/// <summary>
		/// Loop condition for StartAutoRefreshingView; clearing it ends the loop after the current
		/// delay.
		/// </summary>
		protected bool AutoRefreshingView;

        protected PageViewModel(IMyUserDialogs userDialogs, IClientSpecificParameters clientSpecificParameters, 
			INavigation navigation, ITimeTrackingPageFactory pageFactory, INotificationsService notificationsService,
            IDomainSyncManager domainSyncManager, 
            IAccountSettingsService<AccountSetting> accountSettingsService,
            IInternetStatusService internetStatusService,
		    EntityIDUpdatePublisher entityIDUpdatePublisher)
		{
			UserDialogs = userDialogs;
			Navigation = navigation;
			_notificationsService = notificationsService;
			_syncManager = domainSyncManager;
			_accountSettingsService = accountSettingsService;
			_internetStatusService = internetStatusService;
			EntityIDUpdatePublisher = entityIDUpdatePublisher;

			PageFactory = pageFactory;
			ClientSpecificParameters = clientSpecificParameters;
		}

		public override bool ViewIsVisible { get; set; }
		protected ITimeTrackingPageFactory PageFactory { get; private set; }

		protected IMyUserDialogs UserDialogs { get; set; }

		public abstract string PageTitle { get; }

		public string CompanyNameSuffix => " - EvroTro";

		protected INavigation Navigation { get; set; }


        protected bool PageHasEverBeenVisible { get; private set; }

		public static PageViewModel CurrentlyVisiblePageViewModel { get; private set; }

        protected IClientSpecificParameters ClientSpecificParameters { get; }

        public virtual bool ShowBackButton => true;
        public virtual string BackButtonTitle => PortableResources.Back;


        public virtual void OnPageAppearing(bool previousPageHasBeenPopped)
		{
			ViewIsVisible = true;
			PageHasEverBeenVisible = true;
		    // Removing before adding keeps exactly one handler even when the page appears
		    // repeatedly without having been popped.
		    EntityIDUpdatePublisher.IDChangedEvent -= OnEntityIDChanged;
            EntityIDUpdatePublisher.IDChangedEvent += OnEntityIDChanged;
            CurrentlyVisiblePageViewModel = this;
		}

	    protected virtual void OnEntityIDChanged(object sender, EntityIDUpdateNotificationArgs e)
	    {
        }

		/// <summary>
		/// Change notifications are dropped until the page has appeared once, so bindings are not
		/// refreshed for a page that was never shown.
		/// </summary>
		protected override void OnPropertyChanged( string propertyName = null)
		{
			if (PageHasEverBeenVisible)
			{
				base.OnPropertyChanged(propertyName);
			}
		}


		public virtual void OnPageDisappearing(bool pageIsDisappearingByPoppingFromStack)
		{
			ViewIsVisible = false;
			StopAutoRefreshingView();

		    // A page that is only covered by another page keeps its subscription and still
		    // receives ID changes; only popping releases it.
		    if (pageIsDisappearingByPoppingFromStack)
			{
                EntityIDUpdatePublisher.IDChangedEvent -= OnEntityIDChanged;
            }

			// Another page may already have claimed the static slot in its own OnPageAppearing, so
			// it is only cleared if it still points here.
			if (CurrentlyVisiblePageViewModel == this)
			{
				CurrentlyVisiblePageViewModel = null;
			}
		}

		private void StopAutoRefreshingView()
		{
			AutoRefreshingView = false;
		}

	    public virtual async Task OnSynchronizationRequestedViaPullToRefresh(Action afterRefreshHandler, bool doNotWarnOnErrors = false)
		{
			// Set before syncing so that a manual pull-to-refresh requests the fuller sync rather
			// than a minimal one.
			_accountSettingsService.Update(s => s.ForceNonMinimalisticSyncOnNextSync = true);

			var syncResult = await PerformSynchronization(false, afterRefreshHandler);

			ShowSyncResult(syncResult, doNotWarnOnErrors);
		}

		protected void ShowSyncResult(SynchronizationResult result, bool doNotWarnOnErrors = false, 
            bool doNotNotifyOnSuccess = false, bool useModalNotifications = false)
		{
			switch (result.ResultType)
			{
				case DomainSynchronizationResultType.Success:
					// Success is only announced while the page is visible; the duration is in
					// milliseconds.
					if (!doNotNotifyOnSuccess && ViewIsVisible)
					{
					    string message = PortableResources.Data_synchronization_with_EvroTro_servers_was_successful_;
					    if (!useModalNotifications)
					    {
					        UserDialogs.ShowSuccess(message, 1700);
					    }
					    else
					    {
					        UserDialogs.Alert(message);
					    }
					}
					break;
				case DomainSynchronizationResultType.SuccessWithWarnings:
					// The errors page suppresses this message, since it is itself where the upload
					// errors are listed.
					if (!doNotWarnOnErrors && !(this is SynchronizationErrorsPageViewModel))
					{
						string finalMessage;

						// Upload errors point the user to the errors page; any other warning is
						// reported as an ordinary success, shown for 4000 ms instead of 1700.
						if (result.TimeEntryUploadErrors > 0)
						{
							finalMessage =
								PortableResources
									.Data_synchronization_complete__but_there_were_some_errors__See__Administration______Synchronization_Errors__for_details;
						}
						else
						{
						    finalMessage = PortableResources.Data_synchronization_with_EvroTro_servers_was_successful_;
						}

						if (!useModalNotifications)
					    {
					        UserDialogs.ShowSuccess(finalMessage, 4000);
					    }
					    else
					    {
					        UserDialogs.Alert(finalMessage);
					    }
					}
					break;
				// Any other result type is treated as a failure and the sync manager's own message
				// is shown.
				default:
					if (!doNotWarnOnErrors)
					{
						var message = result.SynchronizationMessage;

						if (!useModalNotifications)
                        {
                            UserDialogs.ShowError(message, 3000);
						}
					    else
					    {
					        UserDialogs.Alert(message);
					    }
					}
					break;
			}
		}

		/// <summary>
		/// Returns a Failed result without syncing when the manager is already busy; callers such
		/// as PerformSilentSynchronization recognise that case by its message text.
		/// </summary>
		protected async Task<SynchronizationResult> PerformSynchronization( bool withWaitingDialog, Action onAfterSyncAction)
		{
			EventHandler<AbstractDomainSyncManager.SynchronizationStepDescription> syncManagerOnOnSyncStepSuccessful = null;

			try
			{
				SynchronizationIsRunning = true;
				// Both properties are raised because SyncStatus text depends on the sync state and
				// timestamp.
				OnPropertyChanged(nameof(SynchronizationIsRunning));
				OnPropertyChanged(nameof(SyncStatus));

			    if (!_syncManager.Busy)
			    {
			        IMyProgressDialog progressDialog = null;
			        if (withWaitingDialog)
			        {
			            progressDialog =
			                UserDialogs.Progress(
			                    PortableResources.Synchronizing_Database___,
			                    () => _syncCancellationTokenSource.Cancel(true),
			                    PortableResources.Cancel, true, MyUserDialogsMaskType.Clear);
			        }

			        _syncCancellationTokenSource = new CancellationTokenSource();

			        syncManagerOnOnSyncStepSuccessful =
			            (sender, description) =>
			            {
			                if (progressDialog != null)
			                {
			                    // Progress arrives as a fraction; for example 0.42 becomes 42
			                    // percent.
			                    progressDialog.PercentComplete = (int) (description.Progress*100f);
			                }
			            };

			        _syncManager.OnSyncStepSuccessful += syncManagerOnOnSyncStepSuccessful;

			        var result = await _syncManager.Synchronize(_syncCancellationTokenSource.Token, _holdingTransaction);

			        _syncCancellationTokenSource = null;

			        onAfterSyncAction?.Invoke();

			        var notification = _notificationsService.CurrentNotifications.FirstOrDefault();
			        // Only the first current notification is considered; it is shown when a
			        // waiting dialog was used or when it asks for custom delivery.
			        if (withWaitingDialog ||
			            (notification?.DeliveryMethod ==
			             Notification.DeliveryMethods.CustomDeliveryMethod))
			            notification?.Show(UserDialogs, Navigation);

			        if (progressDialog != null)
			        {
			            progressDialog?.Hide();
			        }

			        SynchronizationIsRunning = false;

			        return result;
			    }
			    else
			    {
			        SynchronizationIsRunning = false;

			        return new SynchronizationResult
			        {
			            SynchronizationMessage = PortableResources.The_synchronization_is_already_running_,
			            SyncWasCancelled = true,
			            ResultType = DomainSynchronizationResultType.Failed
			        };
                }
			}
			finally
			{
				// Runs on both branches so bindings see the final state; removing a null handler
				// in the busy branch has no effect.
				OnPropertyChanged(nameof(SynchronizationIsRunning));
				OnPropertyChanged(nameof(SyncStatus));
				_syncManager.OnSyncStepSuccessful -= syncManagerOnOnSyncStepSuccessful;
			}
		}

		public bool SynchronizationIsRunning { get; set; }

		public virtual string SyncStatus
		{
			get
			{
				var accountSettings = _accountSettingsService.Load();
				// Terminal apps get an online/offline prefix, e.g. "Online, last synchronization:
				// …", with the first letter capitalised after joining.
				return
					((ClientSpecificParameters.AppKind == PortableResources.Terminal ? (_internetStatusService.IsOnline ? PortableResources.Online : PortableResources.Offline) + ", " : "") +
					PortableResources.Last_synchronization.FirstLetterToLower() +
					": " + accountSettings.LastClientSideSynchronizationTime.TimeAgo()).FirstLetterToUpper();
			}
		}

	    public TimeSpan TimeSinceLastSynchronization => DateTimeProvider.Now - _accountSettingsService.Load().LastClientSideSynchronizationTime;

	    /// <summary>
	    /// Fire-and-forget loop: it awaits the refresh, then waits AutoRefreshInterval
	    /// milliseconds, rereading the interval each time, until AutoRefreshingView is cleared.
	    /// </summary>
	    protected async void StartAutoRefreshingView(Func<Task> refreshAction, int autoRefreshInterval)
		{
			AutoRefreshInterval = autoRefreshInterval;

			AutoRefreshingView = true;

			while (AutoRefreshingView)
			{
				await refreshAction.Invoke();
				await Task.Delay(AutoRefreshInterval);
			}
		}

		/// <summary>
		/// Returns true when the action and optional success callback complete, false when any
		/// exception was caught and shown to the user.
		/// </summary>
		protected async Task<bool> DoWithTransactionAndValidationErrorHandling(
			Func<Task> toDoAction, 
            Func<Task> onSuccessAction = null,
			Func<Exception, Task> onValidationErrorAction = null)
		{
			var timeEntriesService =
				DependencyInjectorBase.CreateInstance<TimeEntriesEntityService>();

			var loadingDialogueShown = false;
			var ownsTransaction = false;

			try
			{
			    // Only the outermost call opens a transaction; inner calls run their action
			    // directly inside it.
			    if (!_holdingTransaction)
			    {
			        _holdingTransaction = true;
			        ownsTransaction = true;

			        // A transaction still running elsewhere means this call will wait, so a
			        // loading message is shown in the meantime.
			        if (timeEntriesService.TransactionIsRunning)
			        {
			            loadingDialogueShown = true;

			            UserDialogs.ShowLoading(PortableResources.Finishing_data_synchronization___);
			        }

			        await timeEntriesService.RunInTransaction(toDoAction);

			        _holdingTransaction = false;
			    }
			    else
			    {
			        await toDoAction.Invoke();
			    }

			    if (onSuccessAction != null) await onSuccessAction();

			    return true;
			}
			catch (ValidationException exc)
			{
				// Releasing here, before the callbacks run, lets onValidationErrorAction start its
				// own transaction.
				if (ownsTransaction) _holdingTransaction = false;

				UserDialogs.ShowError(
					exc.Errors.Any()
						? exc.Errors.Select(e1 => e1.ErrorMessage).Aggregate("", (s1, s2) => s1 + Environment.NewLine + Environment.NewLine + s2)
						: exc.Message);

				if (onValidationErrorAction != null) await onValidationErrorAction(exc);

				return false;
			}
			catch (WebRequestException exc)
			{
				if (ownsTransaction) _holdingTransaction = false;

				var errorMessages = new StringBuilder();

				try
				{
					// Pulls the text of every m:message element from the OData error body, one per
					// line.
					var regex =
						new System.Text.RegularExpressions.Regex("<m:message[^>]*>(.*?)</m:message>",
							System.Text.RegularExpressions.RegexOptions.Singleline);

					var match = regex.Match(exc.Response);
					while (match.Success)
					{
						errorMessages.AppendLine(match.Groups[1].Value);
					    match = match.NextMatch();
					}
				}
				catch (ArgumentException)
				{
					errorMessages.Append(exc.Message);
				}

				// When the response had no message elements, the exception's own message is used.
				if (errorMessages.Length == 0)
				{
					errorMessages.Append(exc.Message);
				}

				UserDialogs.HideAllLoadingDialogs();

				await UserDialogs.AlertAsync(errorMessages.ToString());

				if (onValidationErrorAction != null) await onValidationErrorAction(exc);

				return false;
			}
			catch (Exception exc)
			{
				if (ownsTransaction) _holdingTransaction = false;

				UserDialogs.HideAllLoadingDialogs();

				UserDialogs.ShowError(exc.Message);

				return false;
			}
			finally
			{
				if (loadingDialogueShown)
				{
					UserDialogs.HideLoading();
				}

				// Repeats the release for paths that leave without passing through a catch that
				// cleared it.
				if (ownsTransaction) _holdingTransaction = false;
			}
		}

	    /// <summary>
	    /// Syncs without a dialog and shows a failure at most once per day as a modal alert; a
	    /// refusal because a sync is already running is never reported.
	    /// </summary>
	    protected async Task PerformSilentSynchronization(Action afterSynchronization = null)
	    {
	        var syncResult = await PerformSynchronization(false, () => { });
	        if (syncResult.ResultType != DomainSynchronizationResultType.Success &&
	            syncResult.SynchronizationMessage !=
	            PortableResources.The_synchronization_is_already_running_)
	        {
	            var accountSettingsService = DependencyInjectorBase.CreateInstance<IAccountSettingsService<AccountSetting>>();

	            // Any notification time before today's date allows one more alert, and its time is
	            // then recorded.
	            if (accountSettingsService.Load().LastSilentRefreshSyncErrorNotificationTime < (DateTimeProvider.Today))
                {
                    ShowSyncResult(syncResult, false, false, true);

                    accountSettingsService.Update(s =>
	                    s.LastSilentRefreshSyncErrorNotificationTime = DateTimeProvider.Now
	                );
	            }
	        }

	        afterSynchronization?.Invoke();
	    }
	}
}
