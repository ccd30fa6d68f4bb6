/*
 * Specializes the shared add/edit time-entry view model for changing one existing entry. Init
 * copies the entry's date, owner, custom fields, type and start and end times into the form.
 * Saving writes the form back into the same TimeEntry object, marks it as changed since the last
 * synchronization and updates it through the time-entries service. The stopwatch start time counts
 * as overridden for edited entries, unlike on the add page.
 */
using System;
using System.Collections.Generic;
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
    /// Edits an existing time entry and saves the changes into it.
    /// </summary>
    public class EditTimeEntryPageViewModel : StandardAppAddEditTimeEntryPageViewModelBase
    {
        public EditTimeEntryPageViewModel(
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
        /// Order matters here: TimeEntry is set first because InitTimeEntryType reads
        /// TimeEntry.Type.
        /// </summary>
        public virtual void Init(TimeEntry toEdit)
        {
            TimeEntry = toEdit;
            _referenceDate = toEdit.StartTime.Date;
            // The edit form shows exactly one user, the entry's owner, loaded by ID.
            SelectedUsers = new List<IUser> { UsersService.Load(toEdit.UserID) };
            RebuildCustomFieldViewModels();
            InitTimeEntryType(_referenceDate);
            CompositeStartDateTime = toEdit.StartTime;
            // An entry with no end time gets the current time as its end in the form.
            CompositeEndDateTime = toEdit.EndTime ?? DateTimeProvider.Now;
            InitStopWatchTimeIsOverridden();
        }

        protected override void InitTimeEntryType(DateTime forDate)
        {
            // The type comes from the entry being edited; forDate is ignored.
            SelectedTimeEntryType = TimeEntry.Type;
        }

        protected override void InitStopWatchTimeIsOverridden()
        {
            StopWatchStartTimeIsOverridden = true;
        }

        protected override async System.Threading.Tasks.Task<IEnumerable<TimeEntry>> SaveTimeEntries()
        {
            // a synchronization may have replaced the app's negative ID with the server's meanwhile
            TimeEntry.ID = TimeEntriesService.Load(TimeEntry.ID, TimeEntry.ClientSideID).ID;
            // The form's type and times are serialized onto TimeEntry before the flag is set and
            // the update runs.
            SerializeTimeEntryType(TimeEntry);
            SerializeStartAndEndTimes(TimeEntry);
            // The change flag is set before UpdateAsync, so it is stored together with the other
            // edits.
            TimeEntry.ChangedSinceLastSynchronization = true;

            await TimeEntriesService.UpdateAsync(TimeEntry);

            // Returns a one-element list, the shape that SaveTimeEntries declares.
            return new List<TimeEntry> { TimeEntry };
        }
    }
}
