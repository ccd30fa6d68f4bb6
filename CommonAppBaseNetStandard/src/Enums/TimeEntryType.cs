/*
 * Time entry kinds numbered 0 to 2; 1 shifted left by a value gives its mask bit, for example
 * StartEnd 2 gives 4.
 */
namespace CommonAppBaseNetStandard.Enums
{
    public enum TimeEntryType
    {
        StopWatch, Duration, StartEnd
    }
}
