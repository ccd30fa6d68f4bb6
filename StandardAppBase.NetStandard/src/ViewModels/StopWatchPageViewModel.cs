/*
 * Drives the stop-watch tab on top of the shared add/edit time-entry view model. Each time the
 * page appears, it sets the tab title and asks the stop-watch service for the logged-in user's
 * running stop watch. RefreshStopWatch then loads that stop watch into the form or, once it has
 * ended, resets the form to a new entry. StopWatchIsRunning, which only the refresh sets, decides
 * whether the save button halts the running stop watch or saves the form. Saving the form goes to
 * the stop-watch service's StartStopWatch.
 */
using System;
using System.Collections.Generic;
using CommonAppBaseNetStandard.ViewModels;
using CommonAppBaseNetStandard.Localized;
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

namespace StandardAppBase.NetStandard.ViewModels
{
    /// <summary>
    /// The stop-watch tab: shows the user's running stop watch (stop, delete, edit its comment) or prepares a new one to start.
    /// </summary>
    public class StopWatchPageViewModel : StandardAppAddEditTimeEntryPageViewModelBase
    {
        /// <summary>
        /// Set by Init(DateTime, Action&lt;string&gt;). If only the base Init was used, it stays
        /// null and appearing sets no title.
        /// </summary>
        private Action<string> _titleBarSetter;

        public StopWatchPageViewModel(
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

        public override string PageTitle => Time.Stoppuhr;

        /// <summary>
        /// Re-read on each property-changed notification, so the notification at the end of a
        /// refresh switches the button between start and stop.
        /// </summary>
        public override string SaveButtonText => StopWatchIsRunning ? Time.Stoppuhr_anhalten : Time.Stoppuhr_starten;

        public override bool TimeEntryTypeControlIsVisible => false;

        public override bool TimeEntryTypeControlIsHidden => true;

        /// <summary>
        /// False until the first refresh. After that it changes only at the end of
        /// RefreshStopWatch.
        /// </summary>
        public bool StopWatchIsRunning { get; private set; }

        public string DeleteButtonIcon => "ic_delete_white_24dp.png";

        public string DeleteButtonText => PortableResources.Delete;

        /// <summary>
        /// The setter is stored before the base Init runs. The title itself is set later, in
        /// OnPageAppearing.
        /// </summary>
        public void Init(DateTime forDate, Action<string> titleBarSetter)
        {
            _titleBarSetter = titleBarSetter;
            Init(forDate);
        }

        /// <summary>
        /// Every entry prepared here is a stop watch, which is why both type-control properties
        /// hide the control.
        /// </summary>
        protected override void InitTimeEntryType(DateTime forDate)
        {
            SelectedTimeEntryType = TimeEntryType.StopWatch;
        }

        protected override void InitStopWatchTimeIsOverridden()
        {
            // A prepared stop watch starts without an overridden start time. RefreshStopWatch sets
            // the flag when it shows a running stop watch's stored start.
            StopWatchStartTimeIsOverridden = false;
        }

        public override async void OnPageAppearing(bool previousPageHasBeenPopped)
        {
            base.OnPageAppearing(previousPageHasBeenPopped);
            _titleBarSetter?.Invoke(PageTitle);
            // Refreshes on every appearance, so a stop watch started or halted elsewhere is picked
            // up when the tab is shown again.
            await RefreshStopWatch();
        }

        /// <summary>
        /// Starts the prepared stop watch, or stops the running one.
        /// </summary>
        public override async void SaveWithValidationErrorHandling()
        {
            // In both branches RefreshStopWatch is passed as the follow-up step, so the form and
            // the button text can follow the new state.
            if (StopWatchIsRunning)
            {
                // Halts with the form's user and comment, so a comment edited while the stop watch
                // runs is passed along when stopping.
                await DoWithTransactionAndValidationErrorHandling(
                    async () => { await TimeEntriesService.StopWatchService.HaltStopWatchAsync(TimeEntry.UserID, TimeEntry.Comment); },
                    RefreshStopWatch);
            }
            else
            {
                await DoWithTransactionAndValidationErrorHandling(
                    async () => { await SaveTimeEntries(); },
                    RefreshStopWatch);
            }
        }

        protected override System.Threading.Tasks.Task SaveTimeEntryToDB(List<TimeEntry> newTimeEntries)
        {
            // Does not store the entries directly; it hands them to the stop-watch service to
            // start.
            return TimeEntriesService.StopWatchService.StartStopWatch(newTimeEntries);
        }

        public async void Delete()
        {
            await ProtectFromDoubleClickAsync(async () =>
            {
                await DoWithTransactionAndValidationErrorHandling(
                    async () =>
                    {
                        // The entry is reloaded by both its ID and its client-side ID, and the
                        // loaded entry's ID is deleted rather than the ID the form holds.
                        var toDelete = TimeEntriesService.Load(TimeEntry.ID, TimeEntry.ClientSideID).ID;
                        await TimeEntriesService.DeleteWithConfirmation(new List<int> { toDelete });
                    });
                // Runs after the delete step however that step ended, for example when the user
                // declined the confirmation, so the form shows whatever is still running.
                await RefreshStopWatch();
            });
        }

        private async System.Threading.Tasks.Task RefreshStopWatch()
        {
            // Looks up the user stored in the account settings, not the form's UserID.
            var runningStopWatch = await TimeEntriesService.StopWatchService.GetRunningStopWatch(AccountSettingsService.Load().UserID);

            if (runningStopWatch != null)
            {
                TimeEntry = TimeEntriesService.Exists(runningStopWatch.ID) ? TimeEntriesService.Load(runningStopWatch.ID, runningStopWatch.ClientSideID) : runningStopWatch; // online stop watches live on the server only
                RebuildCustomFieldViewModels();
                CompositeStartDateTime = TimeEntry.StartTime;
                // Keeps the running stop watch's stored start time instead of a start chosen for a
                // new entry.
                StopWatchStartTimeIsOverridden = true;
            }
            else if (StopWatchIsRunning)
            {
                // Only when a stop watch was shown before and has since ended: the form is reset
                // to a new entry for today. If none was running, the form is left as the user
                // filled it.
                InitNewTimeEntry(DateTimeProvider.Today);
            }

            StopWatchIsRunning = runningStopWatch != null;
            // A null name signals that every property changed, so all bindings re-read, including
            // the button text and the visibility of the delete button.
            OnPropertyChanged(null);
            OnPropertyChanged(nameof(StopWatchIsRunning));
        }
    }
}
