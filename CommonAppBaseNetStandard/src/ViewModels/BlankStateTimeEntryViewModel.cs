/*
 * Placeholder row that satisfies ITimeEntryViewModel without holding a time entry. Every get-only
 * member keeps its default, so texts and commands are null, flags are false and ID is zero.
 * OnMinutePassed does nothing, and both GetDuration overloads return a zero TimeSpan. Only
 * MainText, ViewIsVisible, GlobalErrorText and GlobalErrorTextVisible can be assigned.
 */
using System;
using Xamarin.Forms;
using static CommonAppBaseNetStandard.EntityServices.TimeEntriesEntityService;

namespace CommonAppBaseNetStandard.ViewModels
{
    public class BlankStateTimeEntryViewModel : ViewModelBase, ITimeEntryViewModel
    {
        #region ITimeEntryViewModel implementation
        
        public TimeEntrySummary TimeEntry { get; }
        public string SynchronizationErrorMessage { get; }
        public bool AnySynchronizationError { get; }

        public string TopText { get; }
        public bool ShouldBeHighlighted { get; }
        public string MainText { get; set; }

        public string BottomText { get; }
        public string StartEndTimes { get; }
        public int ID { get; }

        public override bool ViewIsVisible { get; set; }

        /// <summary>
        /// Empty on purpose: with no entry there is no duration whose change would need announcing.
        /// </summary>
        public void OnMinutePassed() { }

        public string DurationString { get; }
        public TimeSpan Duration { get; }

        public string SmallBillableIcon { get; }
        public bool Billable { get; }
        public bool Locked { get; }
        public bool StopWatchRunning { get; }
        
        public Command DeleteCommand { get; }
        public Command StartTimerCommand { get; }
        public Command StopTimerCommand { get; }
        public string DateFormatWithYear { get; }
        public bool IsEditable { get; }
        public bool BeforeBookingDeadline { get; }

        public string  GlobalErrorText { get; set; }
        public bool GlobalErrorTextVisible { get; set; }

        /// <summary>
        /// new TimeSpan() is TimeSpan.Zero, so callers summing durations are unaffected by this
        /// row.
        /// </summary>
        public TimeSpan GetDuration() { return new TimeSpan(); }
        public TimeSpan GetDuration(DateTime forDay) { return new TimeSpan(); }
                
        #endregion
    }
}
