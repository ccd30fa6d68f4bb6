using System;

namespace CommonAppBaseNetStandard.Helpers
{
    /// <summary>
    /// the device's system clock in its local time zone
    /// </summary>
    public class SystemClockDateTimeProvider : INativeDateTimeProvider
    {
        public DateTime Now => DateTime.Now;

        /// <summary>
        /// DateTime.Now is read separately for each part, so the parts can differ slightly.
        /// </summary>
        public string DiagnosticInfo => $"Local time {DateTime.Now:O}, UTC {DateTime.UtcNow:O}, time zone {TimeZoneInfo.Local.Id} (UTC offset {TimeZoneInfo.Local.GetUtcOffset(DateTime.Now)})";
    }
}
