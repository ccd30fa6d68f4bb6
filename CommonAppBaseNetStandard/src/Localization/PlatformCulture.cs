/*
 * Reduces a platform culture name to its language code. Underscores become dashes and the part
 * before the first dash is kept, so "gsw_CH" gives "gsw" and "de" stays "de".
 */
using System;

namespace CommonAppBaseNetStandard.Localization
{
    /// <summary>
    /// A platform culture name ("en-US", "gsw_CH", "de") split into its parts.
    /// </summary>
    public class PlatformCulture
    {
        public PlatformCulture(string platformCultureString)
        {
            // Null or empty input throws.
            if (string.IsNullOrEmpty(platformCultureString))
                throw new ArgumentException("Expected culture identifier", nameof(platformCultureString));

            var platformString = platformCultureString.Replace("_", "-");
            var dashIndex = platformString.IndexOf("-", StringComparison.Ordinal);
            // A dash at index 0 keeps the whole string.
            LanguageCode = dashIndex > 0 ? platformString.Substring(0, dashIndex) : platformString;
        }

        public string LanguageCode { get; }
    }
}
