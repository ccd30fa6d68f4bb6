namespace CommonAppBaseNetStandard.ViewModels
{
    /// <summary>
    /// The page holding time-entry rows; the rows hand their commands on to it.
    /// </summary>
    public interface ITimeEntriesPageViewModel
    {
        bool ViewIsVisible { get; }
        void DeleteTimeEntry(TimeEntryViewModel timeEntryViewModel);
        void StartTimer(TimeEntryViewModel sender);
        /// <summary>
        /// The row passes itself, so the page knows whose timer to start or stop.
        /// </summary>
        void StopTimer(TimeEntryViewModel sender);
    }
}
