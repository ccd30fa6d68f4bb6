using CommonAppBaseNetStandard.Enums;

namespace CommonAppBaseNetStandard.Synchronization.DataConverters
{
    /// <summary>
    /// the states of the position columns of a time entry in which coordinates are stored
    /// (same numbers as TimeEntryPositionTrackingStatus)
    /// </summary>
    public enum CoordinatesStatus
    {
        /// <summary>
        /// The values equal TimeEntryPositionTrackingStatus, so the stored position status integer
        /// casts straight into this enum.
        /// </summary>
        Determined = TimeEntryPositionTrackingStatus.Tracked,
        TimedOut = TimeEntryPositionTrackingStatus.GPSTimedOut,
        StaleUsingIncorrectLocationMethod = TimeEntryPositionTrackingStatus.TrackedAndTampered
    }
}
