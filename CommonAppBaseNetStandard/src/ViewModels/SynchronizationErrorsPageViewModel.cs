/*
 * Lists time entries that either carry a synchronization error or were created locally more than
 * 36 hours ago and still have a negative ID, and explains their status in a text. It also lets the
 * user re-upload them or export them as a semicolon-separated file. RefreshTimeEntries queries
 * through TimeEntriesWithSyncErrors, rebuilds ListItems in place and raises change notifications
 * for the bound properties. Appearing refreshes at once, then starts a silent synchronization with
 * the same refresh as its callback. ForceSync marks the affected records as changed, flags the
 * account settings and runs a synchronization that refreshes the list when it ends. _pageIsVisible
 * is shared between the appearing and disappearing handlers and the tap handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Enums;
using CommonAppBaseNetStandard.EntityServices;
using CommonAppBaseNetStandard.UI;
using PCLStorage;
using Xamarin.Forms;
using CommonAppBaseNetStandard.Extensions;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.PlatformServices;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.EntityServices.Base;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.SyncManagers;
using Command = Xamarin.Forms.Command;

namespace CommonAppBaseNetStandard.ViewModels
{
    /// <summary>
    /// Read-only list page: it implements ITimeEntriesPageViewModel, but the interface's delete and
    /// timer actions are not supported here.
    /// </summary>
    public class SynchronizationErrorsPageViewModel : PageViewModel, ITimeEntriesPageViewModel
    {
        private readonly IBookingDeadlineService _bookingDeadlineService;
        private readonly TimeEntriesEntityService _timeEntriesService;
        /// <summary>
        /// Set true only in OnPageAppearing, after the first refresh, and false on disappearing;
        /// ItemTapped ignores taps while it is false.
        /// </summary>
        private bool _pageIsVisible;
        /// <summary>
        /// Backs IsRefreshing; readonly and initialised to false, so that property reports false.
        /// </summary>
        private readonly bool _isRefreshing = false;
        private IAnalyticsService _analyticsService;
        private IFileSharingService _fileSharingService;
        private readonly IEntityService<Client> _clientsEntityService;
        private readonly IEntityService<Project> _projectsEntityService;
        private readonly IEntityService<DataObjects.Task> _tasksEntityService;

        /// <summary>
        /// Cleared and refilled by RefreshTimeEntries rather than replaced, so a bound list keeps
        /// the same collection instance.
        /// </summary>
        public ExtendedObservableCollection<TimeEntryViewModel> ListItems { get; set; } = new ExtendedObservableCollection<TimeEntryViewModel>();

        public SynchronizationErrorsPageViewModel(IMyUserDialogs userDialogs, IClientSpecificParameters clientSpecificParameters, INavigation navigation,
            ITimeTrackingPageFactory pageFactory, INotificationsService notificationsService, IDomainSyncManager domainSyncManager,
            IAccountSettingsService<AccountSetting> accountSettingsService, IBookingDeadlineService bookingDeadlineService,
            TimeEntriesEntityService timeEntriesService, IInternetStatusService internetStatusService, IAnalyticsService analyticsService,
            EntityIDUpdatePublisher entityIDUpdatePublisher, IFileSharingService fileSharingService,
            IEntityService<Client> clientsEntityService, IEntityService<Project> projectsEntityService, IEntityService<DataObjects.Task> tasksEntityService)
            : base(userDialogs, clientSpecificParameters, navigation, pageFactory, notificationsService, domainSyncManager, accountSettingsService,
                internetStatusService, entityIDUpdatePublisher)
        {
            _bookingDeadlineService = bookingDeadlineService;
            _timeEntriesService = timeEntriesService;
            _analyticsService = analyticsService;
            _fileSharingService = fileSharingService;
            _clientsEntityService = clientsEntityService;
            _projectsEntityService = projectsEntityService;
            _tasksEntityService = tasksEntityService;
            // Fills the list during construction so data exists before the page first appears.
            RefreshTimeEntries();
        }

        public override string PageTitle => PortableResources.Synchronization_Errors;
        public ICommand ForceSyncCommand => new Command(ForceSync);

        /// <summary>
        /// Reads the current ListItems, so bindings only see a new value after RefreshTimeEntries
        /// raises its change notification.
        /// </summary>
        public bool AnySyncErrors => ListItems.Any();

        public bool ShowSyncStatusLabel => true;

        /// <summary>
        /// Picks one of four texts. One listed entry gives the singular message, and three entries
        /// give the plural message formatted with 3. An empty list gives the stale-sync message
        /// when the last client-side synchronization is older than midnight at the start of
        /// yesterday, else the no-errors message. For example, viewed on a Wednesday, a last sync
        /// on Monday evening is older than Tuesday 00:00, so the time-ago text is shown.
        /// </summary>
        public string SyncStatusText
        {
            get
            {
                if (AnySyncErrors)
                {
                    if (ListItems.Count == 1)
                    {
                        return PortableResources.The_following_time_entry_could_not_be_uploaded_;
                    }
                    else
                    {
                        return String.Format(PortableResources.The_following__0__time_entries_could_not_be_uploaded_to_the_LogMyTime_server_, ListItems.Count);
                    }
                }
                else if (_accountSettingsService.Load().LastClientSideSynchronizationTime < DateTime.Today.AddDays(-1))
                {
                    return String.Format(PortableResources.There_are_no_time_entries_that_could_not_be_uploaded_to_the_LogMyTime_server__but_the_last_synchronization_has_already_been_a_while_ago___0__,
                        _accountSettingsService.Load().LastClientSideSynchronizationTime.TimeAgo());
                }
                else
                {
                    return PortableResources.There_are_no_synchronization_errors_;
                }
            }
        }

        /// <summary>
        /// The three interface actions below are not offered on this page and throw
        /// NotSupportedException if called.
        /// </summary>
        public void DeleteTimeEntry(TimeEntryViewModel timeEntryViewModel)
        {
            throw new NotSupportedException();
        }

        public void StopTimer(TimeEntryViewModel sender)
        {
            throw new NotSupportedException();
        }

        public void StartTimer(TimeEntryViewModel sender)
        {
            throw new NotSupportedException();
        }

        public override void OnPageDisappearing(bool pageIsDisappearingByPoppingFromStack)
        {
            base.OnPageDisappearing(pageIsDisappearingByPoppingFromStack);
            _pageIsVisible = false;
        }

        public override void OnPageAppearing(bool previousPageHasBeenPopped)
        {
            base.OnPageAppearing(previousPageHasBeenPopped);
            // Refreshing before the synchronization shows the current local state immediately;
            // passing the same method as callback reloads the list after the synchronization.
            RefreshTimeEntries();
            _pageIsVisible = true;
            PerformSilentSynchronization(RefreshTimeEntries);
            // The count sent is ListItems.Count at this point.
            _analyticsService.TrackEvent("SynchronizationErrorsPage Appearing", new Dictionary<string, string> {{"NumSyncErrors", ListItems.Count.ToString() } });
        }

        public async System.Threading.Tasks.Task ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Somehow the list item tapped event is sometimes called although the item has not been clicked by the user.
            // To avoid these fake events we ignore tap events if this page is not displayed.
            if (_pageIsVisible)
            {
                // The details page receives both the server ID and the client-side ID, because
                // entries found by the query may still have a negative ID.
                await ProtectFromDoubleClickAsync(async () =>
                {
                    await Navigation.PushAsync(PageFactory.CreateTimeEntryDetailsPage(((TimeEntryViewModel)e.Item).TimeEntry.ID, ((TimeEntryViewModel)e.Item).TimeEntry.ClientSideID, false));
                });
            }
        }

        /// <summary>
        /// Loads account settings once and passes them to every TimeEntryViewModel it builds. When
        /// the query returns nothing, the list becomes empty, AnySyncErrors turns false and
        /// SyncStatusText falls through to its other branches. SyncStatus is notified too so
        /// bindings to the base status update together with the list.
        /// </summary>
        private void RefreshTimeEntries()
        {
            var accountSettings = _accountSettingsService.Load();

            ListItems.Clear();

            var displayItems = TimeEntriesWithSyncErrors;

            ListItems.AddRange(displayItems.Select(t => new TimeEntryViewModel(this, t, false, null, accountSettings, _bookingDeadlineService)));

            OnPropertyChanged(nameof(ListItems));
            OnPropertyChanged(nameof(SyncStatus));
            OnPropertyChanged(nameof(AnySyncErrors));
            OnPropertyChanged(nameof(SyncStatusText));
        }

        /// <summary>
        /// Runs a new query on every access, so ForceSync and ExportData each work on fresh data.
        /// Hidden entities are switched on only for the duration of the query and switched off
        /// before returning. The call blocks on the async query, and results are sorted by user and
        /// then start time.
        /// </summary>
        private IOrderedEnumerable<TimeEntriesEntityService.TimeEntrySummary> TimeEntriesWithSyncErrors
        {
            get
            {
                _timeEntriesService.ShowHiddenEntities = true;
                // Bound to the "?" placeholder. At 12:00 the limit is 00:00 the previous day: a
                // non-zero-type entry with negative ID created 40 hours ago matches, one created
                // 10 hours ago matches only if it has a LastSyncError.
                var syncTimeLimit = DateTimeProvider.Now.AddHours(-36);
                var whereCondition =
                    $"where TimeEntry.LastSyncError is not null or (TimeEntry.ID<0 and TimeEntry.Type!=0 and TimeEntry.CreationTime<?)";
                var displayItems = _timeEntriesService.GetTimeEntrySummaries(whereCondition, syncTimeLimit).GetAwaiter().GetResult()
                    .OrderBy(t => t.UserID)
                    .ThenBy(t => t.StartTime);
                _timeEntriesService.ShowHiddenEntities = false;
                return displayItems;
            }
        }

        /// <summary>
        /// Async void because it is the ForceSyncCommand handler. Every listed entry is loaded in
        /// full, marked changed and saved without validation. Then every client, project and task
        /// with a negative ID is marked the same way, as the comment below explains. The account
        /// settings are flagged, and only then is the synchronization started, so the marked
        /// records exist when it runs.
        /// </summary>
        public async void ForceSync()
        {
            foreach (var timeEntrySummary in TimeEntriesWithSyncErrors)
            {
                var timeEntry = _timeEntriesService.Load(timeEntrySummary.ID, false);
                timeEntry.ChangedSinceLastSynchronization = true;
                await _timeEntriesService.UpdateAsyncWithoutValidation(timeEntry);
            }

            // Particularly because of referential constraints we also need to set projects, clients and tasks to ChangedSinceLastSynchronization
            var allProjects = _projectsEntityService.LoadAll(p => p.ID < 0, false);
            foreach (var project in allProjects)
            {
                project.ChangedSinceLastSynchronization = true;
                await _projectsEntityService.UpdateAsyncWithoutValidation(project);
            }
            var allClients = _clientsEntityService.LoadAll(p => p.ID < 0, false);
            foreach (var client in allClients)
            {
                client.ChangedSinceLastSynchronization = true;
                await _clientsEntityService.UpdateAsyncWithoutValidation(client);
            }
            var allTasks = _tasksEntityService.LoadAll(p => p.ID < 0, false);
            foreach (var task in allTasks)
            {
                task.ChangedSinceLastSynchronization = true;
                await _tasksEntityService.UpdateAsyncWithoutValidation(task);
            }

            // Makes the next full synchronization also send the account settings.
            _accountSettingsService.Update(s => s.ForceAccountSettingsSyncOnNextFullSync = true);

            UserDialogs.ShowLoading(PortableResources.Synchronization_with_LogMyTime_Servers);
            // The callback hides the loading dialog opened above, reloads the list and notifies
            // IsRefreshing so a pull-to-refresh indicator can reset.
            await OnSynchronizationRequestedViaPullToRefresh(() =>
            {
                UserDialogs.HideLoading();
                RefreshTimeEntries();
                OnPropertyChanged(nameof(IsRefreshing));
            }, true);
        }

        public bool IsRefreshing => _isRefreshing;

        /// <summary>
        /// A new command is created on each read; its parameter is passed to ExportData, which does
        /// not use it.
        /// </summary>
        public Xamarin.Forms.Command<object> ExportCommand => new Xamarin.Forms.Command<object>(ExportData);

        /// <summary>
        /// Builds one header and one row per listed entry with 28 columns: 12 fixed columns, 15
        /// custom fields and LastSyncError. Each data row also ends with a trailing semicolon.
        /// </summary>
        private async void ExportData(object sender)
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendLine("FirstName;LastName;Client;Project;Task;Billable;Comment;StartDate;StartTime;EndDate;EndTime;Duration;TimeEntryCustom1;TimeEntryCustom2;TimeEntryCustom3;TimeEntryCustom4;TimeEntryCustom5;TimeEntryCustom6;TimeEntryCustom7;TimeEntryCustom8;TimeEntryCustom9;TimeEntryCustom10;TimeEntryCustom11;TimeEntryCustom12;TimeEntryCustom13;TimeEntryCustom14;TimeEntryCustom15;LastSyncError");
            foreach (var timeEntry in TimeEntriesWithSyncErrors)
            {
                var firstName = timeEntry.FirstName;
                var lastName = timeEntry.LastName;
                var client = timeEntry.Client;
                var project = timeEntry.Project;
                var task = timeEntry.Task;
                // Billable is written as 1 or 0.
                var billable = timeEntry.Billable ? "1" : "0";
                var comment = timeEntry.Comment;
                // Dates and times use the current culture's short formats. Duration-type entries
                // leave start time, end date and end time blank, and other types leave the
                // duration column blank.
                var startDate = timeEntry.StartTime.Date.ToString("d");
                var startTime = timeEntry.Type == TimeEntryType.Duration ? "" : timeEntry.StartTime.ToString("t");
                var endDate = timeEntry.Type == TimeEntryType.Duration ? "" : timeEntry.EndTime?.Date.ToString("d");
                var endTime = timeEntry.Type == TimeEntryType.Duration ? "" : timeEntry.EndTime?.ToString("t");
                int minutes = timeEntry.Duration.Minutes % 60;
                // For a duration of 1 hour 7 minutes, hh gives "01" and 7 is padded to "07",
                // producing "01:07".
                var duration = timeEntry.Type == TimeEntryType.Duration ? timeEntry.Duration.ToString(@"hh") + ":" + ((minutes) < 10 ? "0" + minutes : minutes.ToString()) : "";
                var custom1 = timeEntry.Custom1;
                var custom2 = timeEntry.Custom2;
                var custom3 = timeEntry.Custom3;
                var custom4 = timeEntry.Custom4;
                var custom5 = timeEntry.Custom5;
                var custom6 = timeEntry.Custom6;
                var custom7 = timeEntry.Custom7;
                var custom8 = timeEntry.Custom8;
                var custom9 = timeEntry.Custom9;
                var custom10 = timeEntry.Custom10;
                var custom11 = timeEntry.Custom11;
                var custom12 = timeEntry.Custom12;
                var custom13 = timeEntry.Custom13;
                var custom14 = timeEntry.Custom14;
                var custom15 = timeEntry.Custom15;
                var syncError = timeEntry.LastSyncError;
                stringBuilder.AppendLine(firstName + ";" + lastName + ";" + client + ";" + project + ";" + task + ";" + billable + ";" + comment + ";" + startDate + ";" + startTime + ";" + endDate + ";" + endTime + ";" + duration + ";" + custom1 + ";" + custom2 + ";" + custom3 + ";" + custom4 + ";" + custom5 + ";" + custom6 + ";" + custom7 + ";" + custom8 + ";" + custom9 + ";" + custom10 + ";" + custom11 + ";" + custom12 + ";" + custom13 + ";" + custom14 + ";" + custom15 + ";" + syncError + ";");
            }

            // The folder is reused if present and the file is replaced on each export, so only the
            // latest export is kept before its path is handed to the sharing service.
            var exportFolder = await FileSystem.Current.LocalStorage.CreateFolderAsync("SynchronizationErrors", CreationCollisionOption.OpenIfExists);
            var csv = await exportFolder.CreateFileAsync(PortableResources.SynchronizationErrors_csv, CreationCollisionOption.ReplaceExisting);
            await csv.WriteAllTextAsync(stringBuilder.ToString());
            await _fileSharingService.ShareFile(csv.Path, PortableResources.SynchronizationErrors_csv);
        }
    }
}
