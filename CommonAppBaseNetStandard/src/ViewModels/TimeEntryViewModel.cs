/*
 * Wraps one TimeEntrySummary for a time-entries list. It derives texts, durations, an icon name
 * and editability from the entry, the account settings and the booking deadline service. Delete,
 * start and stop are forwarded to the owning ITimeEntriesPageViewModel, which receives this
 * wrapper. When a reference date is given, durations and the time line are computed for that day,
 * with the entry clipped to it. OnMinutePassed re-announces Duration and DurationString so
 * bindings re-read them as time passes.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using Xamarin.Forms;

using CommonAppBaseNetStandard.Enums;
using CommonAppBaseNetStandard.Localized;
using CommonAppBaseNetStandard.ViewModels;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.Extensions;
using static CommonAppBaseNetStandard.EntityServices.TimeEntriesEntityService;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.PortableLocalized;

namespace CommonAppBaseNetStandard.ViewModels
{
    public class TimeEntryViewModel : ViewModelBase, ITimeEntryViewModel
    {
        private readonly AccountSetting _accountSetting;
        private readonly IBookingDeadlineService _bookingDeadlineService;
        private readonly ITimeEntriesPageViewModel _parent;
        private readonly bool _showUser;
        private readonly ITimeEntriesPageViewModel _viewModel;
        private Command _deleteCommand;
        /// <summary>
        /// When set, the day this row is shown under. Duration uses the day-clipped
        /// GetDuration(DateTime) instead of the whole entry.
        /// </summary>
        private DateTime? _referenceDate;
        private Command _startTimerCommand;
        private Command _stopTimerCommand;

        public TimeEntryViewModel(ITimeEntriesPageViewModel viewModel, TimeEntrySummary timeEntry, bool showUser, DateTime? referenceDate, AccountSetting accountSetting, IBookingDeadlineService _bookingDeadlineService)
        {
            _viewModel = viewModel;
            TimeEntry = timeEntry;
            _showUser = showUser;
            _referenceDate = referenceDate;
            _accountSetting = accountSetting;
            this._bookingDeadlineService = _bookingDeadlineService;
        }

        public TimeEntrySummary TimeEntry { get; }

        public void OnMinutePassed()
        {
            // Only the duration properties are notified; both recompute from DateTimeProvider.Now
            // on each read.
            OnPropertyChanged("Duration");
            OnPropertyChanged("DurationString");
        }
        
        private void DeleteItem()
        {
            _viewModel.DeleteTimeEntry(this);
        }

        #region Interface Implementation
        
        public string SynchronizationErrorMessage
        {
            get
            {
                // Returns null when there is no error, which is what AnySynchronizationError
                // tests.
                if (TimeEntry.LastSyncError.IsNothing())
                    return null;
                return PortableResources.Synchronisationsfehler + ": " + TimeEntry.LastSyncError;
            }
        }
       
        public bool AnySynchronizationError => !SynchronizationErrorMessage.IsNothing();

        public string TopText
        {
            get
            {
                // In user mode the top line names the user and MainText adds the client; otherwise
                // the top line is the client.
                if (_showUser)
                    return TimeEntry.FullName;
                return TimeEntry.Client;
            }
        }
        /// <summary>
        /// True only while the account's highlight window is still in the future and this entry's
        /// ID is in the highlight list.
        /// </summary>
        public bool ShouldBeHighlighted { get { return _accountSetting.HighlightTimeEntriesUntil > DateTimeProvider.Now && _accountSetting.TimeEntryToHighlightIDs.Contains(TimeEntry.ID); } }
        public string MainText
        {
            get
            {
                //Hack to show project if this time entry is unsynced. This happens if a new time entry is created where the client has not been added yet.
                if (!_showUser || TimeEntry.Client == null)
                    return TimeEntry.Project;

                return string.Format("{0} / {1}", TimeEntry.Client.DotTrim(20), TimeEntry.Project.DotTrim(20));
            }
        }

        public string BottomText => TimeEntry.Task;

        /// <summary>
        /// With no reference date, the entry's own start is used as the day, so a stopwatch shows
        /// its start time rather than its start date.
        /// </summary>
        public string StartEndTimes => GetTimeString(_referenceDate ?? TimeEntry.StartTime);

        public int ID => TimeEntry.ID;

        public override bool ViewIsVisible {
            get { return _viewModel.ViewIsVisible; }
            set { ; }
        }
        
        public string DurationString
        {
            get
            {
                var duration = _referenceDate.HasValue ? GetDuration(_referenceDate.Value) : GetDuration();

                var durationString = duration.ToShortString();
                // A stopwatch under one minute gets its seconds appended; for example, 45 seconds
                // becomes the short string followed by ".45".
                if (TimeEntry.Type == TimeEntryType.StopWatch && duration < new TimeSpan(0,1,0))
                {
                    durationString = durationString + "." + duration.Seconds.ToString();
                }
                

                // "+" marks an entry whose virtual end falls on a later date than its start. An
                // end exactly at midnight does not count: 22:00 to 01:30 the next day gets "+",
                // but 22:00 to 00:00 does not.
                return durationString + ((TimeEntry.StartTime.Date != TimeEntry.VirtualEndTime.Date && TimeEntry.VirtualEndTime.TimeOfDay != new TimeSpan(0,0,0)) ? "+" : "");
            }
        }

        public TimeSpan Duration
        {
            get
            {
                if (_referenceDate.HasValue)
                    return GetDuration(_referenceDate.Value);
                else
                    return GetDuration();
            }
        }

        public string SmallBillableIcon
        {
            get
            {
                // Only the de-DE locale gets the euro icon; every other locale, including null,
                // gets the dollar icon.
                if (_accountSetting.UserLocale != "de-DE")
                    return "ic_attach_money_black_18dp";
                else
                    return "ic_euro_symbol_black_18dp";
            }
        }

        /// <summary>
        /// Hidden as non-billable unless the account makes billability visible.
        /// </summary>
        public bool Billable => _accountSetting.BillabilityIsVisible && TimeEntry.Billable; 
        public bool Locked => TimeEntry.Locked;
        /// <summary>
        /// True for every stopwatch-type entry; the type alone decides it.
        /// </summary>
        public bool StopWatchRunning => TimeEntry.Type == TimeEntryType.StopWatch;

        /// <summary>
        /// Each command is created on first read and cached in its field, so bindings keep getting
        /// the same instance.
        /// </summary>
        public Command DeleteCommand => _deleteCommand ?? (_deleteCommand = new Command(DeleteItem));

        public Command StartTimerCommand => _startTimerCommand ?? (_startTimerCommand = new Command(StartTimer));
        private async void StartTimer()
        {
            // The parent receives this wrapper, not the raw entry.
            _viewModel.StartTimer(this);
        }

        public Command StopTimerCommand => _stopTimerCommand ?? (_stopTimerCommand = new Command(StopTimer));
        private async void StopTimer()
        {
            _viewModel.StopTimer(this);
        }

#endregion

        #region Helper Methods for Views
        private static string TimeFormat => PortableResources.TimeFormat;
        private static string TimeFormatWithSeconds => PortableResources.TimeFormatWithSeconds;
        public string DateFormatWithYear => PortableResources.DateFormatWithYear;

        /// <summary>
        /// An entry that does not exist on the server yet is always editable. A synced one needs to
        /// be unlocked and not before the booking deadline.
        /// </summary>
        public bool IsEditable => (!Locked && !BeforeBookingDeadline) || !TimeEntry.ExistsOnServer;

        /// <summary>
        /// The injected service must be a BookingDeadlineService, otherwise this cast throws
        /// InvalidCastException.
        /// </summary>
        public bool BeforeBookingDeadline => ((BookingDeadlineService)_bookingDeadlineService).IsBeforeBookingDeadline(TimeEntry);

        public string GetTimeString(DateTime forDate)
        {
            switch (TimeEntry.Type)
            {
                case TimeEntryType.StopWatch:
                    // If forDate is a different day than the start, the start date with year is
                    // shown; otherwise the start time.
                    return PortableResources.Start + ": " + ((forDate.Date != TimeEntry.StartTime.Date) ? GetStartDateString(true) : GetStartTimeString());
                case TimeEntryType.Duration:
                    // Duration entries read EndTime.Value, which throws InvalidOperationException
                    // when EndTime is null. A single-day entry gives an empty string, because its
                    // duration alone describes it.
                    return (TimeEntry.StartTime.Date == TimeEntry.EndTime.Value.Date) ? "" : GetStartDateString(false) + " " + Time.bis + " " + GetEndDateString(false);
                case TimeEntryType.StartEnd:
                    string startEndTimeString = "";
                    if (TimeEntry.StartTime.Date != TimeEntry.EndTime.Value.Date)
                    {
                        startEndTimeString = GetStartDateString(false) + " " + Time.bis + " ";
                        // A multi-day entry ending today shows the Time.heute resource instead of
                        // an end date.
                        if (TimeEntry.EndTime.Value.Date != DateTimeProvider.Today)
                            startEndTimeString = startEndTimeString + GetEndDateString(false);
                        else
                            startEndTimeString = startEndTimeString + Time.heute;
                    }
                    else
                        startEndTimeString = GetStartTimeString() + " " + Time.bis + " " + GetEndTimeString(false);
                    return startEndTimeString;
                default:
                    // Any type outside the three handled ones throws.
                    throw new Exception("unexpected time entry type: " + TimeEntry.Type);
            }
        }

        public string GetStartDateTimeString(bool withSeconds=false)
        {
            // Joins the start time and the start date with year using the PortableResources.on
            // resource.
            return GetStartTimeString(withSeconds) + " " + PortableResources.on + " " + GetStartDateString(true);
        }

        public string GetStartDateString(bool withYear)
        {
            if (withYear)
                return TimeEntry.StartTime.Date.ToString(DateFormatWithYear);
            else
                return TimeEntry.StartTime.Date.ToString(PortableResources.DateFormatNoYear);
        }

        public string GetStartTimeString(bool withSeconds = false)
        {
            if (withSeconds)
                return TimeEntry.StartTime.ToLongTimeString();
            else
                return TimeEntry.StartTime.ToShortTimeString();

        }

        public string GetEndTimeString(bool convertNowToThisTime, bool withSeconds = false)
        {
            if (TimeEntry.EndTime.HasValue)
            {
                if (withSeconds)
                    return TimeEntry.EndTime.Value.ToLongTimeString();
                else
                    return TimeEntry.EndTime.Value.ToShortTimeString();
            }
            // With no end time, convertNowToThisTime picks the current clock time; otherwise the
            // PortableResources.now text is returned.
            if (convertNowToThisTime)
                if (withSeconds)
                    return DateTimeProvider.Now.ToLongTimeString();
                else
                    return DateTimeProvider.Now.ToShortTimeString();
            else
                return PortableResources.now;
        }

        public TimeSpan GetDuration()
        {
            // A running entry is measured up to now. A negative span, such as a start at 9:00 read
            // at 8:50, is returned as zero.
            var duration = (TimeEntry.EndTime ?? DateTimeProvider.Now) - TimeEntry.StartTime;
            return ((duration.TotalMinutes >= 0) ? duration : new TimeSpan());
        }

        public TimeSpan GetDuration(DateTime forDay)
        {
            // Clips the entry to the day from midnight to the next midnight. For example, 22:00
            // Monday to 02:00 Tuesday gives 2h for Monday and 2h for Tuesday.
            var start = (TimeEntry.StartTime > forDay.Date) ? TimeEntry.StartTime : forDay.Date;
            
            var end = (TimeEntry.VirtualEndTime > forDay.Date.AddDays(1)) ? forDay.Date.AddDays(1) : TimeEntry.VirtualEndTime;

            return end - start;
        }

        public string GetEndDateTimeString(bool withSeconds = false)
        {
            // Without an end time, the running-stopwatch text is returned instead of a time and
            // date.
            if (TimeEntry.EndTime.HasValue)
                return GetEndTimeString(false, withSeconds) + " " + Time.am + " " + GetEndDateString(true);
            else
                return PortableResources.Running_stopwatch;
        }
       
        public string GetEndDateString(bool withYear)
        {
            // An entry with no end is treated as ending today.
            var end = TimeEntry.EndTime ?? DateTimeProvider.Today;

            if (withYear)
                return end.Date.ToString(DateFormatWithYear);
            else
                return end.ToString(PortableResources.DateFormatNoYear);
        }

        #endregion
    }
}
