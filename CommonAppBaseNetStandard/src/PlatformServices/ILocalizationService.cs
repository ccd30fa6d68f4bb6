/*
 * Reads and sets the app language: the current mode among German, English UK and English US, the
 * culture, automatic selection, and selection by locale string.
 */
using System.Globalization;

namespace CommonAppBaseNetStandard.PlatformServices
{
    public enum LocalizationMode
    {
        German, EnglishUk, EnglishUs
    }

    public interface ILocalizationService
    {
        LocalizationMode CurrentMode { get; }

        CultureInfo GetCurrentCultureInfo();

        void SetLocale(CultureInfo ci);

        void AutoSetLanguage();

        void SetLanguage(string locale);
    }
}
