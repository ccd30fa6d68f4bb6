/*
 * Extension helpers for strings, JSON, dates, time spans and exceptions. The string helpers treat
 * null and whitespace-only text as empty, and the helpers that compare with the present read
 * DateTimeProvider.Now rather than the system clock.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using CommonAppBaseNetStandard.Helpers;
using Newtonsoft.Json;

namespace CommonAppBaseNetStandard.Extensions
{
    public static class Extensions
    {
        private static readonly Regex EmailAddressRegex = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        #region string

        public static bool IsNothing(this string text)
        {
            return string.IsNullOrWhiteSpace(text);
        }

        public static bool IsNotNothing(this string text)
        {
            return !text.IsNothing();
        }

        public static bool IsValidEmailAddress(this string text)
        {
            return text != null && EmailAddressRegex.IsMatch(text.Trim());
        }

        public static int ToInt32(this string text)
        {
            // Uses the invariant culture, so parsing does not depend on the device's number
            // format; null or non-numeric text throws.
            return int.Parse(text, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// shortens the text to at most maxLength characters, ending with "..." if it was cut
        /// </summary>
        public static string DotTrim(this string text, int maxLength)
        {
            if (text == null || text.Length <= maxLength)
                return text;
            // E.g. "abcdefgh" with maxLength 6 becomes "abc..."; with maxLength below 3, the
            // result is just "...".
            return text.Substring(0, Math.Max(0, maxLength - 3)) + "...";
        }

        public static string FirstLetterToLower(this string text)
        {
            if (text.IsNothing())
                return text;
            return text.Substring(0, 1).ToLower() + text.Substring(1);
        }

        public static string FirstLetterToUpper(this string text)
        {
            if (text.IsNothing())
                return text;
            return text.Substring(0, 1).ToUpper() + text.Substring(1);
        }

        #endregion

        #region json

        public static string ToJson<T>(this T target)
        {
            // Ignoring reference loops lets objects with back references, such as an entity and
            // its related entities, be serialized without an exception.
            return JsonConvert.SerializeObject(target, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
        }

        /// <summary>
        /// fills the target with the values of the json string and returns it
        /// </summary>
        public static T FromJson<T>(this T target, string json)
        {
            JsonConvert.PopulateObject(json, target);
            return target;
        }

        #endregion

        #region DateTime / TimeSpan

        public static DateTime RoundDownToMinute(this DateTime dateTime)
        {
            return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, 0, dateTime.Kind);
        }

        public static TimeSpan RoundDownToMinute(this TimeSpan timeSpan)
        {
            // Math.Floor rounds negative spans away from zero, so -1.5 minutes becomes -2.
            return TimeSpan.FromMinutes(Math.Floor(timeSpan.TotalMinutes));
        }

        public static bool IsCloserThanOneMinuteToCurrentTime(this DateTime dateTime)
        {
            return dateTime.IsCloserThanOneMinuteTo(DateTimeProvider.Now);
        }

        public static bool IsCloserThanOneMinuteTo(this DateTime dateTime, DateTime other)
        {
            // The difference must be strictly less than one minute in either direction, so times
            // exactly 60 seconds apart give false.
            return Math.Abs((dateTime - other).TotalMinutes) < 1;
        }

        public static string ToCalendarDateString(this DateTime dateTime)
        {
            return dateTime.ToString("d", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// a time from the server in the device's local time
        /// </summary>
        public static DateTime ToLocalDateTime(this DateTime dateTime)
        {
            // Utc values are converted; any other Kind is taken as already local and only
            // relabelled, so Unspecified times are not shifted.
            return dateTime.Kind == DateTimeKind.Utc ? dateTime.ToLocalTime() : DateTime.SpecifyKind(dateTime, DateTimeKind.Local);
        }

        /// <summary>
        /// the Monday of the week the date lies in
        /// </summary>
        public static DateTime StartOfWeekDate(this DateTime dateTime)
        {
            // DayOfWeek counts Sunday as 0, so adding 6 and taking modulo 7 numbers Monday 0
            // through Sunday 6; a Wednesday gives 2 and goes back two days, and the time of day is
            // dropped.
            var daysSinceMonday = ((int)dateTime.DayOfWeek + 6) % 7;
            return dateTime.Date.AddDays(-daysSinceMonday);
        }

        public static string ToNaturalLanguage(this TimeSpan timeSpan)
        {
            // E.g. 1 h 5 min 30 s gives "1 h 5 min" and 45 s gives "45 s"; seconds are dropped
            // once the span reaches a minute.
            if (timeSpan.TotalHours >= 1)
                return $"{(int)timeSpan.TotalHours} h {timeSpan.Minutes} min";
            if (timeSpan.TotalMinutes >= 1)
                return $"{timeSpan.Minutes} min";
            return $"{timeSpan.Seconds} s";
        }

        /// <summary>
        /// hours and minutes, e.g. "1:05"
        /// </summary>
        public static string ToShortString(this TimeSpan timeSpan)
        {
            var sign = timeSpan < TimeSpan.Zero ? "-" : "";
            timeSpan = timeSpan.Duration();
            // Minutes are padded to two digits and hours are not capped at 24, e.g. 26 h 5 min
            // gives "26:05" and minus 90 minutes gives "-1:30".
            return $"{sign}{(int)timeSpan.TotalHours}:{timeSpan.Minutes:00}";
        }

        /// <summary>
        /// the time of day in hours and minutes
        /// </summary>
        public static string ToShortString(this DateTime dateTime)
        {
            return dateTime.ToString("t", CultureInfo.CurrentCulture);
        }

        public static string TimeAgo(this DateTime dateTime)
        {
            // A date in the future gives a negative span and so falls into "just now".
            var span = DateTimeProvider.Now - dateTime;
            if (span.TotalMinutes < 1)
                return "just now";
            if (span.TotalHours < 1)
                return $"{(int)span.TotalMinutes} minutes ago";
            if (span.TotalDays < 1)
                return $"{(int)span.TotalHours} hours ago";
            return $"{(int)span.TotalDays} days ago";
        }

        #endregion

        public static Exception GetInnermostException(this Exception exception)
        {
            // Follows InnerException to the end of the chain; a null exception returns null.
            while (exception?.InnerException != null)
                exception = exception.InnerException;
            return exception;
        }
    }
}
