using System;

namespace CommonAppBaseNetStandard.ViewModels
{
    /// <summary>
    /// A row of the time-entry list.
    /// </summary>
    public interface ITimeEntryViewModel
    {
        int ID { get; }
        bool StopWatchRunning { get; }
        void OnMinutePassed();
        /// <summary>
        /// The day is passed in rather than read from the current date.
        /// </summary>
        TimeSpan GetDuration(DateTime forDay);
    }
}
