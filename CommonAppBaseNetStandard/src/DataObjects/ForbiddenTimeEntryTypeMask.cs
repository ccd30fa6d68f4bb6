/*
 * Distinct powers of two that combine with bitwise OR, for example StopWatch | StartEnd = 1 | 4 =
 * 5.
 */
namespace CommonAppBaseNetStandard.DataObjects
{
    public enum ForbiddenTimeEntryTypeMask
    {
        StopWatch = 1, Duration = 2, StartEnd = 4
    }
}
