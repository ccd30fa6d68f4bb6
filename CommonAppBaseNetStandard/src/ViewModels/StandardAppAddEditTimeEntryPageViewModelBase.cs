/*
 * Abstract view model for adding or editing a time entry. The start and the end are each kept as a
 * separate date and time-of-day, and are also exposed as combined start and end values that read
 * and write those same fields. The entry type is held as an index from 0 to 2 and maps to
 * StartEnd, Duration or StopWatch. Init loads the preselected users, stores the reference date and
 * calls InitNewTimeEntry, which sets the type and default times for that date. Every time-related
 * change raises one shared batch of property notifications so the bound page refreshes all derived
 * strings and flags, and the serialize overrides copy the type and times into a TimeEntry.
 */
using System;
using System.Collections.Generic;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Enums;
using CommonAppBaseNetStandard.EntityServices;
using CommonAppBaseNetStandard.EntityServices.Base;
using CommonAppBaseNetStandard.Extensions;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.Localized;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.Model;
using CommonAppBaseNetStandard.PlatformServices;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.SyncManagers;
using CommonAppBaseNetStandard.UI;
using Xamarin.Forms;
using System.Linq;

namespace CommonAppBaseNetStandard.ViewModels
{
    public abstract class StandardAppAddEditTimeEntryPageViewModelBase : AddEditTimeEntryPageViewModelBase
    {
        public bool TeamTimeEntryFunctionsEnabled
        {
            // Reads the account settings on every get, so the value reflects the settings at the
            // moment the page binds or refreshes it.
            get { return AccountSettingsService.Load().TeamTimeEntryCreationEnabled; }
        }

        public StandardAppAddEditTimeEntryPageViewModelBase(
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

        public string TimePickerFormat => PortableResources.TimePickerFormat;

      
        public override void OnPageAppearing(bool previousPageHasBeenPopped)
        {
            // After the base handling, the team flag is re-announced so the page picks up any
            // change to the account setting made while the page was hidden.
            base.OnPageAppearing(previousPageHasBeenPopped);

            OnPropertyChanged(nameof(TeamTimeEntryFunctionsEnabled));
        }

        protected abstract void InitTimeEntryType(DateTime forDate);
        /// <summary>
        /// Sets default times for a new entry of the currently selected type on forDate, so
        /// SelectedTimeEntryType must already be set when this runs. Example for StartEnd with
        /// forDate today, now 10:37:25 and no matching entry: start is 09:37 and end is 10:37. If
        /// an entry of type id 2 ended at 08:15 that day, start is 08:15 and end is 10:37.
        /// </summary>
        protected void InitStartEndTimes(DateTime forDate)
        {
            switch (SelectedTimeEntryType)
            {
                case TimeEntryType.StopWatch:
                    // StopWatch starts at the current time and clears the override flag, so saving
                    // will stamp the real current time unless the user edits the start.
                    StartTime = DateTimeProvider.Now.TimeOfDay;
                    StartDate = DateTimeProvider.Today;
                    _stopWatchStartTimeIsOverridden = false;
                    break;
                case TimeEntryType.StartEnd:
                    using (var profilingTimer = new ProfilingTimer("setting startendtime", "preparation...")) {
                        // Whole days between forDate and today, negative for past days. The
                        // fallback start keeps the current clock time but moves it onto forDate.
                        var daysFromToday = ((int) (forDate.Date - DateTime.Today).TotalDays);
                        var nowUsingUsersTimeZone = DateTimeProvider.Now;
                        nowUsingUsersTimeZone = nowUsingUsersTimeZone.RoundDownToMinute();
                        // The search window runs from forDate exactly to one day later, so a
                        // forDate that carries a time of day shifts the window by that time.
                        var endOfDay = forDate.AddDays(1);
                        var stopWatchTimeEntryTypeId = 2;

                        profilingTimer.Step("loading entities");
                        // All entries ending inside the window are loaded, sorted newest end
                        // first, and the first with TypeID 2 is taken, so the new entry can start
                        // where that one ended.
                        var lastStopWatchTimeEntry = TimeEntriesService.LoadAll(t => t.EndTime > forDate && t.EndTime < endOfDay).ToList().OrderByDescending(t => t.EndTime).FirstOrDefault(t => t.TypeID == stopWatchTimeEntryTypeId);

                        profilingTimer.Step($"stuff afterwards");
                        DateTime? resultingStart = null;

                        if (lastStopWatchTimeEntry != null)
                        {
                            resultingStart = lastStopWatchTimeEntry.EndTime;
                        }

                        if (resultingStart != null)
                        {
                            CompositeStartDateTime = resultingStart.Value;

                        }
                        else
                        {
                            // Without a previous entry the start is one hour before now on
                            // forDate. Example: now 10:37 and forDate two days back gives 09:37 on
                            // that day.
                            CompositeStartDateTime = nowUsingUsersTimeZone.AddHours(-1).AddDays(daysFromToday);
                        }

                        // Only on today, and only when the start lies in the past, does the end
                        // snap to now. Otherwise the end is one hour after the start, for example
                        // 09:37 to 10:37 on a past day.
                        if (daysFromToday == 0 && CompositeStartDateTime < nowUsingUsersTimeZone)
                        {
                            CompositeEndDateTime = nowUsingUsersTimeZone;
                        }
                        else
                        {
                            CompositeEndDateTime = CompositeStartDateTime.AddHours(1);
                        }
                    }

                    break;
                case TimeEntryType.Duration:
                    // Duration entries start at forDate itself and default to a length of one
                    // hour.
                    CompositeStartDateTime = forDate;
                    CompositeEndDateTime = forDate.AddHours(1);
                    break;
            }
        }

        /// <summary>
        /// Writes the type derived from the selected index, so it throws if the index lies outside
        /// 0 to 2.
        /// </summary>
        protected override void SerializeTimeEntryType(TimeEntry result)
        {
            result.Type = SelectedTimeEntryType;
        }

        public virtual void Init(DateTime forDate)
        {
            InitLastSelectedUsers();
            // Stored for later use, because changing SelectedTimeEntryTypeIndex recomputes the
            // default times for this date.
            _referenceDate = forDate;
            InitNewTimeEntry(forDate);
        }

        /// <summary>
        /// Preselects the active users whose IDs are saved in the account setting. If none match,
        /// it falls back to the account's own user when that user is active. If neither applies,
        /// _selectedUsers keeps the value it already had.
        /// </summary>
        protected void InitLastSelectedUsers()
        {
            var accountSetting = AccountSettingsService.Load();
            var lastSelectedUserIDs = accountSetting.LastSelectedUserIDs;

            if(lastSelectedUserIDs.Any()) {
                _selectedUsers = UsersService.LoadAll(u => u.Active && lastSelectedUserIDs.Contains(u.ID)).Cast<IUser>().ToList();    
            }

            if(_selectedUsers.Count == 0) {
                var user = UsersService.LoadFirstOrDefault(u => u.Active && u.ID == accountSetting.UserID);

                if(user != null) {
                    _selectedUsers = new List<IUser> {user};
                }
            }
        }

        protected void InitNewTimeEntry(DateTime forDate)
        {
            // Order matters here: the type must be set before InitStartEndTimes reads it, and the
            // override flag is initialized after the times are set.
            base.InitNewTimeEntry();
            InitTimeEntryType(forDate);
            InitStartEndTimes(forDate);
            InitStopWatchTimeIsOverridden();

            // When the team cannot be changed, the selection is forced to the account's own user,
            // overriding any users loaded by InitLastSelectedUsers.
            if(!TeamCanBeChanged) {
                SelectedUsers = new List<IUser>{UsersService.Load(AccountSettingsService.Load().UserID)};
            }
        }

        protected abstract void InitStopWatchTimeIsOverridden();

        protected override void SerializeStartAndEndTimes(TimeEntry result)
        {           
            switch (SelectedTimeEntryType)
            {
                case TimeEntryType.StopWatch:
                    break;
                case TimeEntryType.Duration:
                    break;
                case TimeEntryType.StartEnd:
                    break;
            }

            // A StopWatch entry whose start was not edited takes the current time at save, not the
            // time shown when the page opened. Only non-StopWatch entries get an end time, so a
            // StopWatch entry is saved with a null end, which marks it as running.
            var stopWatchAndStartTimeIsNow = SelectedTimeEntryType == TimeEntryType.StopWatch && !_stopWatchStartTimeIsOverridden;
            result.StartTime = stopWatchAndStartTimeIsNow ? DateTimeProvider.Now : CompositeStartDateTime;
            result.EndTime = SelectedTimeEntryType != TimeEntryType.StopWatch ? CompositeEndDateTime : (DateTime?)null;
        }

        /// <summary>
        /// Builds a new list of three items on each get. An item's position is the index that
        /// SelectedTimeEntryType maps to a type: 0 for StartEnd, 1 for Duration and 2 for
        /// StopWatch.
        /// </summary>
        public IEnumerable<string> TimeEntryTypeItems
        {
            get
            {
                return new List<string>
                {
                    Time.von___bis,
                    Time.Dauer,
                    Time.Stoppuhr
                };
            }
        }

        protected override void ShowSuccessMessage()
        {
            //not showing anything
        }

        /// <summary>
        /// The list always has three items, so this is true and the hidden flag is false.
        /// </summary>
        public override bool TimeEntryTypeControlIsVisible => TimeEntryTypeItems.Count() > 1;

        public override bool TimeEntryTypeControlIsHidden => TimeEntryTypeItems.Count() == 1;

        public int SelectedTimeEntryTypeIndex
        {
            get { return _selectedTimeEntryTypeIndex; }
            // Changing the type resets the times to that type's defaults for _referenceDate before
            // notifying, so times the user typed are replaced.
            set
            {
                if (value == _selectedTimeEntryTypeIndex) return;
                _selectedTimeEntryTypeIndex = value;
		    	InitStartEndTimes(_referenceDate);
                OnTypeRelatedPropertyChanged();
            }
        }

        private readonly bool _setStartToNowButtonVisible = false;
        /// <summary>
        /// True once the user has moved a StopWatch start away from the current minute or day. It
        /// decides whether saving uses the current time.
        /// </summary>
        public bool _stopWatchStartTimeIsOverridden;
        protected DateTime _startDate;
        protected TimeSpan _startTime;
        DateTime _endDate;
        TimeSpan _endTime;
        protected DateTime _referenceDate;
        int _selectedTimeEntryTypeIndex;

        /// <summary>
        /// An index outside 0 to 2 makes the getter throw. Any other value passed to the setter
        /// leaves the index unchanged, and the setter raises no notifications.
        /// </summary>
        protected virtual TimeEntryType SelectedTimeEntryType
        {
            get
            {
                switch (_selectedTimeEntryTypeIndex)
                {
                    // ReSharper disable RedundantCaseLabel
                    case 0:
                        return TimeEntryType.StartEnd;
                    case 1:
                        return TimeEntryType.Duration;
                    case 2:
                        return TimeEntryType.StopWatch;
                    // ReSharper restore RedundantCaseLabel
                    default:
                        throw new Exception("Unexpected _selectedTimeEntryTypeIndex value" + _selectedTimeEntryTypeIndex);
                }
            }
            set
            {
                switch (value)
                {
                    // ReSharper disable RedundantCaseLabel
                    case TimeEntryType.StartEnd:
                        _selectedTimeEntryTypeIndex = 0;
                        break;
                    case TimeEntryType.Duration:
                        _selectedTimeEntryTypeIndex = 1;
                        break;
                    case TimeEntryType.StopWatch:
                        _selectedTimeEntryTypeIndex = 2;
                        break;
                    // ReSharper restore RedundantCaseLabel
                }
            }
        }

        public bool StartEndFieldsAreVisible => SelectedTimeEntryType == TimeEntryType.StartEnd;

        public bool DurationFieldsAreVisible => SelectedTimeEntryType == TimeEntryType.Duration;

        public bool StopWatchFieldsAreVisible => SelectedTimeEntryType == TimeEntryType.StopWatch;

        public bool StopWatchStartTimeIsOverridden
        {
            get => _stopWatchStartTimeIsOverridden;
            set { _stopWatchStartTimeIsOverridden = value; }
        }

        /// <summary>
        /// Raises notifications for the visibility flags and the index, then for every time-derived
        /// property, because a type change also resets the times.
        /// </summary>
        public void OnTypeRelatedPropertyChanged()
        {
            OnPropertyChanged(nameof(StartEndFieldsAreVisible));
            OnPropertyChanged(nameof(DurationFieldsAreVisible));
            OnPropertyChanged(nameof(StopWatchFieldsAreVisible));
            OnPropertyChanged(nameof(TimeEntryTypeControlIsVisible));
            OnPropertyChanged(nameof(TimeEntryTypeControlIsHidden));
            OnPropertyChanged(nameof(TimeEntryTypeControlIsHidden));
            OnPropertyChanged(nameof(SelectedTimeEntryTypeIndex));
            OnTimeRelatedPropertyChanged();
        }

        /// <summary>
        /// Every start, end and duration setter ends here, so any new property derived from the
        /// times must be added to this list or the page will show stale values.
        /// </summary>
        private void OnTimeRelatedPropertyChanged()
        {
            OnPropertyChanged(nameof(StartTime));
            OnPropertyChanged(nameof(StartDate));
            OnPropertyChanged(nameof(StartTimeString));
            OnPropertyChanged(nameof(StartDateString));
            OnPropertyChanged(nameof(StopWatchStartTimeString));
            OnPropertyChanged(nameof(StopWatchStartTimeIsOverridden));
            OnPropertyChanged(nameof(EndTime));
            OnPropertyChanged(nameof(EndDate));
            OnPropertyChanged(nameof(EndTimeString));
            OnPropertyChanged(nameof(EndDateString));
            OnPropertyChanged(nameof(CroppedDuration));
            OnPropertyChanged(nameof(ComputedDuration));
            OnPropertyChanged(nameof(DurationString));
            OnPropertyChanged(nameof(SetStartToNowButtonVisible));
            OnPropertyChanged(nameof(SetEndToNowButtonVisible));
            OnPropertyChanged(nameof(CompositeStartDateTime));
            OnPropertyChanged(nameof(CompositeEndDateTime));
        }

        public TimeSpan StartTime
        {
            get => _startTime;
            set
            {
                // In StopWatch mode, a start whose hour or minute differs from the current clock
                // counts as overridden. Example: now 10:37 and a chosen start of 10:37 keeps the
                // current time at save, while 10:36 does not.
                if (_startTime != value)
                {
                    _startTime = value;

                    if (SelectedTimeEntryType == TimeEntryType.StopWatch)
                    {
                        StopWatchStartTimeIsOverridden = (value.Minutes != DateTimeProvider.Now.Minute || value.Hours != DateTimeProvider.Now.Hour);
                    }

                    OnTimeRelatedPropertyChanged();
                }
            }
        }

        public DateTime StartDate
        {
            get => _startDate;
            set
            {
                if (_startDate != value)
                {
                    // When the end was on the same day as the old start, the end moves along with
                    // it, so shifting the start from day D to D+1 also moves an end on D to D+1.
                    // This check must run before _startDate is overwritten.
                    if (EndDate == _startDate)
                    {
                        EndDate = value;
                    }

                    _startDate = value;

                    // A StopWatch start on any day other than today always counts as overridden.
                    // Choosing today does not clear the flag.
                    if (SelectedTimeEntryType == TimeEntryType.StopWatch && value.Date != DateTimeProvider.Today)
                    {
                        StopWatchStartTimeIsOverridden = true;
                    }

                    OnTimeRelatedPropertyChanged();
                }
            }
        }

        public string StartTimeString => CompositeStartDateTime.ToShortTimeString();

        /// <summary>
        /// Shows the localized "now" text until the start has been overridden, and the actual start
        /// time after that.
        /// </summary>
        public virtual string StopWatchStartTimeString => StopWatchStartTimeIsOverridden ? CompositeStartDateTime.ToShortTimeString() : PortableResources._Now_;

        public string EndTimeString => CompositeEndDateTime.ToShortTimeString();

        /// <summary>
        /// Shows the localized "today" text when the date equals today, and a date with the year
        /// otherwise.
        /// </summary>
        public string StartDateString =>
            _startDate != DateTimeProvider.Today
                ? _startDate.ToString(PortableResources.DateFormatWithYear, CultureInfoExtensions.CurrentFormatProvider)
                : PortableResources.Today;

        public string EndDateString =>
            _endDate != DateTimeProvider.Today
                ? _endDate.ToString(PortableResources.DateFormatWithYear, CultureInfoExtensions.CurrentFormatProvider)
                : PortableResources.Today;

        /// <summary>
        /// Hidden only when the start's hour, minute and date all match the current clock, so it
        /// reappears as soon as the minute changes.
        /// </summary>
        public bool SetStartToNowButtonVisible => (_startTime.Minutes != DateTimeProvider.Now.Minute || StartTime.Hours != DateTimeProvider.Now.Hour || StartDate != DateTimeProvider.Today);

        private void SetStartToNow()
        {
            CompositeStartDateTime = DateTimeProvider.Now.RoundDownToMinute();

            // When the end was exactly one minute before the new start, the end is pulled up to
            // equal the start. Example: end 10:36 and now 10:37 gives an end of 10:37. Any other
            // negative gap is left as it is.
            if ((CompositeEndDateTime - CompositeStartDateTime).TotalMinutes == -1)
            {
                CompositeEndDateTime = CompositeStartDateTime;
            }
        }

        /// <summary>
        /// Both command properties create a new Command on each read.
        /// </summary>
        public Command SetStartToNowButtonClickedCommand => new Command(SetStartToNow);
        public Command SetEndToNowButtonClickedCommand => new Command(SetEndToNow);
        public bool SetEndToNowButtonVisible => (_endTime.Minutes != DateTimeProvider.Now.Minute || EndTime.Hours != DateTimeProvider.Now.Hour || EndDate != DateTimeProvider.Today);

        private void SetEndToNow()
        {
            // The end is set through the EndTime and EndDate properties, so each assignment raises
            // the full notification batch.
            EndTime = DateTimeProvider.Now.TimeOfDay.RoundDownToMinute();
            EndDate = DateTimeProvider.Today;
        }

        public TimeSpan EndTime
        {
            get => _endTime;
            set
            {
                if (_endTime != value)
                {
                    _endTime = value;
                    OnTimeRelatedPropertyChanged();
                }
            }
        }

        public DateTime EndDate
        {
            get => _endDate;
            set
            {
                if (_endDate != value)
                {
                    _endDate = value;
                    OnTimeRelatedPropertyChanged();
                }
            }
        }

        public string DurationString
        {
            get
            {
                // The date check comes first, so an end on an earlier day reports invalid dates.
                // An earlier end time on the same day reports the start-must-be-earlier message
                // instead.
                if (CompositeEndDateTime.Date < CompositeStartDateTime.Date)
                {
                    return PortableResources.Invalid_start___end_dates;
                }

                if (CompositeEndDateTime < CompositeStartDateTime)
                {
                    return PortableResources.The_start_time_must_be_earlier_than_the_end_time;
                }

                return ComputedDuration.ToShortString();
            }
        }

        public DateTime CompositeStartDateTime
        {
            // Combines the start date and time of day. Its setter writes the fields directly and
            // does not run the end-follows-start or StopWatch override logic in the StartDate and
            // StartTime setters.
            get => StartDate.Add(StartTime);
            set
            {
                if (_startDate != value.Date || _startTime != value.TimeOfDay)
                {
                    _startDate = value.Date;
                    _startTime = value.TimeOfDay;
                    OnTimeRelatedPropertyChanged();
                }
            }
        }

        public DateTime CompositeEndDateTime
        {
            get => EndDate.Add(EndTime);
            set
            {
                // Unlike the start setter, this assigns EndTime through its property, which raises
                // the notification batch once there and once more below.
                if (_endDate != value.Date || EndTime != value.TimeOfDay)
                {
                    _endDate = value.Date;
                    EndTime = value.TimeOfDay;
                    OnTimeRelatedPropertyChanged();
                }
            }
        }

        public TimeSpan ComputedDuration
        {
            get => CompositeEndDateTime - CompositeStartDateTime;
            // Keeps the start and moves the end. Example: start 09:00 and a value of 1:30 gives an
            // end of 10:30.
            set => CompositeEndDateTime = CompositeStartDateTime + value;
        }

        public TimeSpan CroppedDuration
        {
            get
            {
                var duration = ComputedDuration;

                // Durations of 24 hours or more, and negative durations, are reported as one hour.
                // For example, 25 hours gives 1:00, 30 minutes gives 0:30, and -30 minutes gives
                // 1:00.
                if (duration.TotalHours >= 24 || duration.TotalHours < 0)
                {
                    return new TimeSpan(1, 0, 0);
                }
                else
                {
                    return duration;
                }
            }
            set => CompositeEndDateTime = CompositeStartDateTime + value;
        }
    }
}
