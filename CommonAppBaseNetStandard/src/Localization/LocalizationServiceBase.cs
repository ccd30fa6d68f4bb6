using System.Globalization;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.PlatformServices;

namespace CommonAppBaseNetStandard.Localization
{
    /// <summary>
    /// Chooses the language of the app: the user's locale from the account settings (sent by the server), else the device's.
    /// The platform part reads the device culture and applies a culture.
    /// </summary>
    public abstract class LocalizationServiceBase : ILocalizationService
    {
        private readonly IAccountSettingsService<AccountSetting> _accountSettingsService;

        protected LocalizationServiceBase(IAccountSettingsService<AccountSetting> accountSettingsService)
        {
            _accountSettingsService = accountSettingsService;
        }

        /// <summary>
        /// The mode follows the current UI culture, not the account setting. Any German culture
        /// ("de-AT", "de-CH") maps to German, only exactly "en-GB" maps to UK English, and
        /// everything else maps to US English.
        /// </summary>
        public LocalizationMode CurrentMode
        {
            get
            {
                var culture = CultureInfo.CurrentUICulture;
                if (culture.TwoLetterISOLanguageName == "de")
                    return LocalizationMode.German;
                if (culture.Name == "en-GB")
                    return LocalizationMode.EnglishUk;
                return LocalizationMode.EnglishUs;
            }
        }

        public abstract CultureInfo GetCurrentCultureInfo();

        public abstract void SetLocale(CultureInfo ci);

        /// <summary>
        /// The account's UserLocale wins over the device culture. A null or empty UserLocale falls
        /// back to the culture the platform reports.
        /// </summary>
        public void AutoSetLanguage()
        {
            var userLocale = _accountSettingsService.Load().UserLocale;

            if (string.IsNullOrEmpty(userLocale))
                SetLocale(GetCurrentCultureInfo());
            else
                SetLanguage(userLocale);
        }

        /// <summary>
        /// new CultureInfo throws CultureNotFoundException for a name the runtime does not know.
        /// </summary>
        public void SetLanguage(string locale)
        {
            SetLocale(new CultureInfo(locale));
        }
    }
}
