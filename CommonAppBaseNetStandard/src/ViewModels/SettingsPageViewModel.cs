/*
 * Backs the settings page: shows login and permission-dependent options, lets the user choose how
 * many days of time entries are kept, and offers logout. Edits stay in fields while the page is
 * shown; when the page disappears they are written to account settings, and a full resync page is
 * pushed if the new settings need more data than is stored. Logout deletes local data and replaces
 * the navigation stack with the login page, setting _loggingOut so the disappearing page does not
 * save settings or resync.
 */
using System;
using System.Linq;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.EntityServices;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.PlatformServices;
using CommonAppBaseNetStandard.SyncManagers;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.UI;
using CommonAppBaseNetStandard.EntityServices.Base;
using Xamarin.Forms;

namespace CommonAppBaseNetStandard.ViewModels
{
	public class SettingsPageViewModel : PageViewModel
	{
		private readonly IDataDeletionService _dataDeletionService;
		private readonly TimeEntriesEntityService _timeEntriesEntityService;

	    private bool _loggingOut;
		/// <summary>
		/// Pending history size chosen by the user; it is only persisted when the page disappears.
		/// </summary>
		private int _newTimeEntryHistorySizeDays;

	    public SettingsPageViewModel(IMyUserDialogs userDialogs, 
			IClientSpecificParameters clientSpecificParameters, 
			INavigation navigation, 
			ITimeTrackingPageFactory pageFactory, 
			INotificationsService notificationsService,
            IDomainSyncManager domainSyncManager,
			IAccountSettingsService<AccountSetting> accountSettingsService,
			TimeEntriesEntityService timeEntriesEntityService, IDataDeletionService dataDeletionService,
            IInternetStatusService internetStatusService,
            EntityIDUpdatePublisher entityIdUpdatePublisher)
            : base(userDialogs, clientSpecificParameters, navigation, pageFactory, notificationsService,
                domainSyncManager, accountSettingsService, internetStatusService, entityIdUpdatePublisher)
		{
			_timeEntriesEntityService = timeEntriesEntityService;
			_dataDeletionService = dataDeletionService;
			_newTimeEntryHistorySizeDays = _accountSettingsService.Load().TimeEntryHistorySizeDays;
		}

		public override string PageTitle => PortableResources.Settings;

		/// <summary>
		/// The team reports option is offered only with permission to read entries of all users or
		/// of the same department.
		/// </summary>
		public bool ShowOfferReportsForOtherUsersSetting
		{
			get
			{
				var accountSetting = _accountSettingsService.Load();
				return (accountSetting.CanReadTimeEntriesForAllUsers || accountSetting.CanReadTimeEntriesForAllUsersOfSameDepartment);
			}
		}

		public bool ShowTeamTimeEntryCreationEnabledSetting
		{
			get
			{
				var accountSetting = _accountSettingsService.Load();
				return (accountSetting.CanWriteTimeEntriesForAllUsers || accountSetting.CanWriteTimeEntriesForAllUsersOfSameDepartment);
			}
		}

		public bool TeamTimeEntryReportsEnabled { get; set; }
		public bool TeamTimeEntryCreationEnabled { get; set; }

		public string CacheSizeValue => _newTimeEntryHistorySizeDays + " " + PortableResources.Days;
		public string LoginInfo
		{
			get
			{
				var accountSettings = _accountSettingsService.Load();

				return
					string.Format(
						PortableResources.You_are_currently_logged_in_at__0__as__1___2_,
						accountSettings.CompanyName, accountSettings.UserFirstName,
						accountSettings.UserLastName);
			}
		}

		/// <summary>
		/// Each read of these properties creates a new Command instance.
		/// </summary>
		public Command LogoutCommand => new Command(Logout);
		public Command SelectCacheSizeCommand => new Command(SelectCacheSize);

		public override void OnPageAppearing(bool previousPageHasBeenPopped)
		{
			base.OnPageAppearing(previousPageHasBeenPopped);
			// Reset because a previous logout attempt may have left it set.
			_loggingOut = false;
		    TeamTimeEntryReportsEnabled = _accountSettingsService.Load().TeamTimeEntryReportsEnabled;
		    TeamTimeEntryCreationEnabled = _accountSettingsService.Load().TeamTimeEntryCreationEnabled;


			OnPropertyChanged(nameof(TeamTimeEntryReportsEnabled));
			OnPropertyChanged(nameof(TeamTimeEntryCreationEnabled));
		}

		public override void OnPageDisappearing(bool pageIsDisappearingByPoppingFromStack)
		{
			base.OnPageDisappearing(pageIsDisappearingByPoppingFromStack);
			if (!_loggingOut)
			{
				ForceResyncIfRequiredByNewSettings();
			}
		}

		private void ForceResyncIfRequiredByNewSettings()
		{
			var accountSettings = _accountSettingsService.Load();
			// Resync when more history is requested than is effective (the override if set, else
			// the stored size), e.g. stored 30, no override, new 60; or when team entries are now
			// wanted but are not yet downloaded.
			if ((_newTimeEntryHistorySizeDays > (accountSettings.OverriddenTimeEntryHistoryDays ?? accountSettings.TimeEntryHistorySizeDays)) 
				||
				(!accountSettings.TeamTimeEntriesShouldBeDownloaded &&
				 (this.TeamTimeEntryReportsEnabled || this.TeamTimeEntryCreationEnabled)))
			{
				// force a complete resync
				_accountSettingsService.Update(s => s.TimeEntryHistorySizeDays = 0);

				// The comparison below sees the zeroed history size from the previous update
				// rather than the original one.
				_accountSettingsService.Update(s =>
				{
					s.ForceSuccessfulSyncBeforeAppCanBeUsedForReports = true;
					s.ForceMoreComprehensiveTimeEntryReSyncOnNextSync = true;
					s.TeamTimeEntryCreationEnabled = this.TeamTimeEntryCreationEnabled;
					s.TeamTimeEntryReportsEnabled = this.TeamTimeEntryReportsEnabled;
                    s.OverriddenTimeEntryHistoryDays = (s.TimeEntryHistorySizeDays == _newTimeEntryHistorySizeDays) ? s.OverriddenTimeEntryHistoryDays : (int?)_newTimeEntryHistorySizeDays;
                    s.TimeEntryHistorySizeDays = 0;
				});

				// The returned task is not awaited, so the modal sync page is pushed while
				// disappearing continues.
				Navigation.PushModalAsync(PageFactory.CreateSynchronizationPage(null, null, null, false));
			}
			else
			{
				_accountSettingsService.Update(s =>
				{
					s.TeamTimeEntryCreationEnabled = this.TeamTimeEntryCreationEnabled;
					s.TeamTimeEntryReportsEnabled = this.TeamTimeEntryReportsEnabled;
                    // An override is only written when the choice differs from the stored size,
                    // e.g. stored 30, chosen 20 stores 20; chosen 30 keeps the existing override.
                    s.OverriddenTimeEntryHistoryDays = (s.TimeEntryHistorySizeDays == _newTimeEntryHistorySizeDays) ? s.OverriddenTimeEntryHistoryDays : (int?)_newTimeEntryHistorySizeDays;
                });
			}
		}

		private async void SelectCacheSize()
		{
			int parsedResult;

			do
			{
				var result = await UserDialogs.PromptAsync(PortableResources.How_many_days_of_time_entries_should_this_app_buffer_for_retroactive_editing_and_reporting_purposes_,
					null, PortableResources.OK, PortableResources.Cancel, CacheSizeValue);

				if (!result.OK)
				{
					return;
				}

				// Unparseable text leaves parsedResult at 0.
				Int32.TryParse(result.Text, out parsedResult);

				if (parsedResult >= 5 && parsedResult <= 200)
				{
					_newTimeEntryHistorySizeDays = parsedResult;
					OnPropertyChanged(nameof(CacheSizeValue));
					return;
				}

				await UserDialogs.AlertAsync(PortableResources.Please_enter_a_number_between_5_and_100_);
			} while (parsedResult == 0);
		}

		private async void Logout()
		{
			await ProtectFromDoubleClickAsync(async () =>
			{
				var message = PortableResources.Do_you_really_want_to_log_out_;
				var unsentTimeEntryCount =
					_timeEntriesEntityService.LoadAll(criteria: t => t.ID < 0, recursive: false).Count();

				if (unsentTimeEntryCount > 0)
				{
					message += Environment.NewLine +
					           string.Format(
						           PortableResources
							           ._0__time_entries_which_have_not_yet_been_transmitted_to_the_EvroTro_server_will_be_deleted_,
						           unsentTimeEntryCount);
				}

				if (await UserDialogs.ConfirmAsync(message, null, PortableResources.OK, PortableResources.Cancel))
				{
					// Sync counters and timestamps are reset so that the next login starts with a
					// full synchronization.
					_accountSettingsService.Update(s =>
					{
						s.NumSynchronizations = 0;
						s.LastClientSideSynchronizationTime = DateTime.MinValue;
						s.LastSynchronizationTimeOnServer = DateTime.MinValue;
					});

					_dataDeletionService.DeleteAllData(false, "Logout requested by user");

					// Set before navigating because replacing the stack triggers
					// OnPageDisappearing, which must then skip saving settings and resyncing.
					_loggingOut = true;

					await Navigation.ReplaceStackWithPage(PageFactory.CreateLoginPage(false, false));
				}
			});
		}
	}
}
