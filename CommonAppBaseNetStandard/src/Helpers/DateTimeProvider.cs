using System;

namespace CommonAppBaseNetStandard.Helpers
{
    /// <summary>
    /// The app's clock: every "now" and "today" of the app comes from here, read from the
    /// platform's <see cref="INativeDateTimeProvider"/> (the system clock unless another one is set).
    /// </summary>
    public static class DateTimeProvider
    {
        /// <summary>
        /// Setting another provider changes Now, Today and DiagnosticInfo for the whole app.
        /// Setting null makes them throw.
        /// </summary>
        public static INativeDateTimeProvider NativeDateTimeProvider { get; set; } = new SystemClockDateTimeProvider();

        public static DateTime Now => NativeDateTimeProvider.Now;

        /// <summary>
        /// Midnight of the provider's current day.
        /// </summary>
        public static DateTime Today => Now.Date;

        public static string DiagnosticInfo => NativeDateTimeProvider.DiagnosticInfo;
    }
}
