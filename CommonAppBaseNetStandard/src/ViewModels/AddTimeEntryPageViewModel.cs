/*
 * Specializes the shared add/edit time-entry view model for creating entries. The type starts as
 * the account's last used one, the stopwatch start time starts as not overridden, and the base
 * class does the saving. After the base saves, a callback learns the day of the first new entry
 * and whether the saved set includes other users' entries. Only the Init overload that takes a
 * callback sets that callback; with the base Init alone the entries are still saved, but nobody is
 * told.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.EntityServices;
using CommonAppBaseNetStandard.EntityServices.Base;
using CommonAppBaseNetStandard.Enums;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.Model;
using CommonAppBaseNetStandard.PlatformServices;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.SyncManagers;
using CommonAppBaseNetStandard.UI;
using Xamarin.Forms;
using Task = CommonAppBaseNetStandard.DataObjects.Task;

namespace CommonAppBaseNetStandard.ViewModels
{
    /// <summary>
    /// Creates time entries for a day; tells the caller the day of the new entries and whether they include other users.
    /// </summary>
    public class AddTimeEntryPageViewModel : StandardAppAddEditTimeEntryPageViewModelBase
    {
        /// <summary>
        /// Set by Init; when it is null, SaveTimeEntries saves without notifying anyone.
        /// </summary>
        private Action<DateTime, bool> _onTimeEntryCreatedAction;

        public AddTimeEntryPageViewModel(
            IMyUserDialogs userDialogs,
            ITimeEntriesEntityService timeEntriesService,
            IEntityService<User> usersService,
            IEntityService<Task> tasksService,
            IEntityService<Project> projectsService,
            IAccountSettingsService<AccountSetting> accountSettingsService,
            INfcService nfcService,
            IClientSpecificParameters clientSpecificParameters,
            IGPSService gpsService,
            ILogger logger,
            IEntityService<Client> clientsService,
            INavigation navigation,
            ITimeTrackingPageFactory pageFactory,
            ClientSideCustomFieldDescriptionsContainer customFieldDescriptions,
            INotificationsService notificationsService,
            IDomainSyncManager domainSyncManager,
            IInternetStatusService internetStatusService,
            IBackgroundThreadService backgroundThreadService,
            EntityIDUpdatePublisher entityIDUpdatePublisher)
            : base(userDialogs, timeEntriesService, usersService, tasksService, projectsService, accountSettingsService,
                nfcService, clientSpecificParameters, gpsService, logger, clientsService, navigation, pageFactory,
                customFieldDescriptions, notificationsService, domainSyncManager, internetStatusService,
                backgroundThreadService, entityIDUpdatePublisher)
        {
        }

        public override string SaveButtonText => PortableResources.Save;

        /// <summary>
        /// Other users can be chosen only when team time-entry functions are enabled.
        /// </summary>
        public override bool TeamCanBeChanged => TeamTimeEntryFunctionsEnabled;

        public void Init(DateTime referenceDate, Action<DateTime, bool> onTimeEntryCreatedAction)
        {
            _onTimeEntryCreatedAction = onTimeEntryCreatedAction;
            Init(referenceDate);
        }

        protected override void InitTimeEntryType(DateTime forDate)
        {
            // Loads the settings on each call; a new entry starts with the type last used on this
            // account, whatever forDate is.
            SelectedTimeEntryType = AccountSettingsService.Load().LastTimeEntryType;
        }

        protected override void InitStopWatchTimeIsOverridden()
        {
            // A new entry starts with its stopwatch start time not overridden, whereas the edit
            // page sets this to true.
            StopWatchStartTimeIsOverridden = false;
        }

        protected override async System.Threading.Tasks.Task<IEnumerable<TimeEntry>> SaveTimeEntries()
        {
            // Materializes the base result once, so First and Any below read the same list instead
            // of enumerating it again.
            var newTimeEntries = (await base.SaveTimeEntries()).ToList();
            var userID = AccountSettingsService.Load().UserID;

            // Date drops the time of day, so an entry starting at 09:30 reports that day at 00:00.
            // If entries for user IDs 5 and 7 are saved while the account user is 5, the flag is
            // true. First throws if the base returned no entries.
            _onTimeEntryCreatedAction?.Invoke(newTimeEntries.First().StartTime.Date, newTimeEntries.Any(t => t.UserID != userID));

            return newTimeEntries;
        }
    }
}
