using System;
using System.Globalization;

namespace CommonAppBaseNetStandard.Extensions
{
    /// <summary>
    /// the property reads CultureInfo.CurrentCulture on every access, so it follows culture
    /// changes.
    /// </summary>
    public static class CultureInfoExtensions
    {
        /// <summary>
        /// the format provider of the culture the app currently runs in
        /// </summary>
        public static IFormatProvider CurrentFormatProvider => CultureInfo.CurrentCulture;
    }
}
