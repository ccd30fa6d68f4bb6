using System;
using System.Globalization;

namespace CommonAppBase.UtilityClasses
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// the day as a key, e.g. "2024-05-31"
        /// </summary>
        public static string GetFriendlyDay(this DateTime dateTime)
        {
            // The invariant culture keeps a Gregorian year and Latin digits whatever the device
            // culture, so keys for the same day compare equal.
            return dateTime.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }
    }
}
