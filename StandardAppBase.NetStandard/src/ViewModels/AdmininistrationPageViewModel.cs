/*
 * Backs the administration tab: its commands push the client, project, task, sync-error, settings
 * and support pages through the page factory, each guarded by ProtectFromDoubleClickAsync. The
 * permission flags and the review button text are read from their services on every binding read,
 * and AnySyncErrors is worked out by querying stored time entries. Init must run before the page
 * appears, because OnPageAppearing calls the title setter it stores. While the page is shown,
 * auto-sync and auto-refresh callbacks raise change notifications so the bound sync status and
 * error indicator re-query.
 */
using System;
using System.Linq;
using System.Windows.Input;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.EntityServices;
using CommonAppBaseNetStandard.EntityServices.Base;
using CommonAppBaseNetStandard.PlatformServices;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.SyncManagers;
using CommonAppBaseNetStandard.UI;
using CommonAppBaseNetStandard.ViewModels;
using Xamarin.Forms;

namespace StandardAppBase.NetStandard.ViewModels
{
	public partial class AdmininistrationPageViewModel : StandardAppPageViewModel
	{
		/// <summary>
		/// Supplies the visibility and caption of the app-review button and handles its click.
		/// </summary>
		readonly IUserReviewService _userReviewService;
		readonly IClientSpecificParameters _clientSpecificParameters;
		/// <summary>
		/// Queried by AnySyncErrors for entries that carry a sync error.
		/// </summary>
		private readonly TimeEntriesEntityService _timeEntriesService;
		/// <summary>
		/// Null until Init is called; PublishPageTitleChange calls it without a null check.
		/// </summary>
		private Action<string> _tabbedPageTitleSetter;

		public AdmininistrationPageViewModel(IMyUserDialogs userDialogs,
		                                     IClientSpecificParameters clientSpecificParameters,
		                                     INavigation navigation,
		                                     IStandardAppPageFactory pageFactory,
		                                     INotificationsService notificationsService,
		                                     IAccountSettingsService<AccountSetting> accountSettingsService,
		                                     IInternetStatusService internetStatusService,
		                                     IDomainSyncManager domainSyncManager,
											 TimeEntriesEntityService timeEntriesService,
		                                     EntityIDUpdatePublisher entityIDUpdatePublisher,
											 IUserReviewService userReviewService) :
			base(userDialogs,
			               clientSpecificParameters,
			               navigation,
			               pageFactory,
			               notificationsService,
			               accountSettingsService,
			               internetStatusService,
			               domainSyncManager,
			               entityIDUpdatePublisher)
		{
			_timeEntriesService =timeEntriesService;
			_userReviewService = userReviewService;
			_clientSpecificParameters = clientSpecificParameters;
		}

		/// <summary>
		/// Raises the AnySyncErrors change once the base call returns, so a bound error indicator
		/// reads the entries again.
		/// </summary>
		public override void ForceExplicitSync(Action afterRefreshHandler = null, bool doNotWarnOnErrors = false)
		{
			base.ForceExplicitSync(null,doNotWarnOnErrors); 
			OnPropertyChanged("AnySyncErrors");
		}

		/// <summary>
		/// Each command getter builds a new Command on every read, so bindings that read once keep
		/// the instance they got.
		/// </summary>
		public ICommand ViewClientsCommand {
			get { return new Command(ViewClients); }
		}

		public ICommand ViewProjectsCommand {
			get { return new Command(ViewProjects); }
		}

		public ICommand ViewTasksCommand {
			get { return new Command(ViewTasks); }
		}

		public ICommand ViewUsersCommand {
			get { return new Command(ViewUsers); }
		}

		public ICommand ViewSyncErrorsCommand {
			get { return new Command(ViewSyncErrors); }
		}
		
		public ICommand AppReviewCommand {
			get { return new Command(OfferAppReview); }
		}
		
		/// <summary>
		/// Both getters delegate on every read, so a refreshed binding shows whatever the review
		/// service reports at that moment.
		/// </summary>
		public bool OfferAppReviewButtonIsVisible { get { return _userReviewService.ShouldOfferAppReviewInAdminArea; } }		
		public string OfferAppReviewText { get { return _userReviewService.AppReviewButtonText; } }		

		void OfferAppReview()
		{
			_userReviewService.OnAppReviewButtonClicked();
		}

		public ICommand ForceSyncCommand {
			get {
				return new Command(() => ForceExplicitSync());
			}
		}

		public ICommand ViewSettingsCommand {
			get { return new Command(ViewSettings); }
		}

		/// <summary>
		/// Runs the static background synchronization routine directly, apart from the auto-sync
		/// started in OnPageAppearing.
		/// </summary>
		public ICommand DebugBackgroundRefreshCommand
		{
			get
			{
				return new Command(BackgroundRefresh);
			}
		}

		private void BackgroundRefresh()
		{
			CommonAppBaseNetStandard.Services.BackgroundSynchronizationService.PerformBackgroundSynchronization();
		}

		public ICommand SupportCommand {
			get { return new Command(ViewSupport); }
		}

		/// <summary>
		/// Each of these getters calls Load() on every read, so a binding re-reading them sees the
		/// latest stored account settings.
		/// </summary>
		public bool ProjectAdministrationAllowed {
			get { return _accountSettingsService.Load().ProjectAdministrationAllowed; }
		}

		public bool TaskAdministrationAllowed {
			get { return _accountSettingsService.Load().TaskAdministrationAllowed; }
		}

		public bool ClientAdministrationAllowed {
			get { return _accountSettingsService.Load().ClientAdministrationAllowed; }
		}

		/// <summary>
		/// True when at least one stored time entry has a non-null LastSyncError. For example, with
		/// three entries of which one failed its last sync, the filtered load returns one entry and
		/// Any() yields true.
		/// </summary>
		public bool AnySyncErrors {
			get {
				return _timeEntriesService.LoadAll(t => t.LastSyncError != null).Any();
			}
		}

		public override string PageTitle {
			get { return PortableResources.Administration; }
		}

		/// <summary>
		/// Order: base handling, then the tab title, then the auto-sync and auto-refresh callbacks,
		/// then one immediate notification.
		/// </summary>
		public override void OnPageAppearing(bool previousPageHasBeenPopped)
		{
			base.OnPageAppearing(previousPageHasBeenPopped);
						
			PublishPageTitleChange();

			// The lambdas are marked async but never await, so they run synchronously and only
			// raise change notifications for SyncStatus and AnySyncErrors.
			StartAutoSynchronization(async () =>
			                         {
					OnPropertyChanged("SyncStatus");
					OnPropertyChanged("AnySyncErrors");
					},false);

			// Same notifications as the auto-sync callback, passed to the periodic refresh with
			// the value 60000.
			StartAutoRefreshingView(async () =>
			                        {
					OnPropertyChanged("SyncStatus");
					OnPropertyChanged("AnySyncErrors");
					}, 60000);

			// Raised at once so the error indicator is current without waiting for the first
			// callback.
			OnPropertyChanged("AnySyncErrors");
		}

		/// <summary>
		/// Throws a NullReferenceException if Init has not been called with a setter.
		/// </summary>
		private void PublishPageTitleChange()
		{
			_tabbedPageTitleSetter.Invoke(PageTitle);
		}

		/// <summary>
		/// The navigation handlers are async void so the commands can call them directly; any
		/// exception after the await is not returned to the command.
		/// </summary>
		private async void ViewSettings()
		{
			await ProtectFromDoubleClickAsync(() => Navigation.PushAsync(PageFactory.CreateSettingsPage()));
		}

		private async void ViewProjects()
		{
			await ProtectFromDoubleClickAsync(()=>Navigation.PushAsync(PageFactory.CreateProjectListPage(0,
			                                                                                            null,
			                                                                                            true,
			                                                                                            null)));
		}

		private async void ViewSupport()
		{
			await ProtectFromDoubleClickAsync(()=>Navigation.PushAsync(PageFactory.CreateSupportPage()));
		}

		private async void ViewClients()
		{
			await ProtectFromDoubleClickAsync(()=>Navigation.PushAsync(PageFactory.CreateClientListPage(0,
			                                                                                           null,
			                                                                                           true)));
		}

		private async void ViewTasks()
		{
			await ProtectFromDoubleClickAsync(()=>Navigation.PushAsync(PageFactory.CreateTaskListPage(0,
			                                                                                          null,
			                                                                                          true,
			                                                                                          null)));
		}

		private async void ViewSyncErrors()
		{
			await ProtectFromDoubleClickAsync(()=>Navigation.PushAsync(PageFactory.CreateSynchronizationErrorsPage()));
		}

		/// <summary>
		/// Called by the page factory before the page is constructed, so the setter is in place
		/// before the first OnPageAppearing.
		/// </summary>
		public void Init(Action<string> tabbedPageTitleSetter)
		{
			_tabbedPageTitleSetter = tabbedPageTitleSetter;
		}
	}
}
