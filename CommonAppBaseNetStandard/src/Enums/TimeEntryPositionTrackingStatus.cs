/*
 * Position tracking statuses with explicit values 0 to 3 and 11 to 19, where 16 is unused.
 * Tampered is an alias for 12 and Unknown for 18.
 */
namespace CommonAppBaseNetStandard.Enums
{
    public enum TimeEntryPositionTrackingStatus
    {
        TimeEntryWasNotCreatedWithGPSEnabledClient = 0, NotCalculatedYet = 1, NoStopWatchUsed = 2, Calculating = 3,
        Tracked = 11, TrackedAndTampered = 12, GPSNotAvailable = 13, GPSDisabled = 14, GPSTimedOut = 15,
        GPSTrackingCancelledByUser = 17, UnknownError = 18, SystemTimeTampered = 19,
        Tampered = TrackedAndTampered, Unknown = UnknownError
    }
}
