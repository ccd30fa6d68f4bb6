/*
 * Booking deadline policies numbered 0 to 3; NoBookingDeadline is the default value 0.
 */
namespace CommonAppBaseNetStandard.Enums
{
    public enum BookingDeadlinePolicies
    {
        NoBookingDeadline, FloatingBookingDeadline, FixedBookingDeadline, WeeklyBookingDeadline
    }
}
