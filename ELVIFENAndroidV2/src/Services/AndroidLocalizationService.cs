using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Localization;
using System.Globalization;
using System.Threading;

using Java.Util;

namespace SharedLibrary.Android.Services
{
    public class AndroidLocalizationService : LocalizationServiceBase
    {
        public AndroidLocalizationService(IAccountSettingsService<AccountSetting> accountSettingsService)
            : base(accountSettingsService)
        {
        }

        /// <summary>
        /// Setting the default thread culture too makes threads started later use this culture, not
        /// only the current thread.
        /// </summary>
        public override void SetLocale(CultureInfo ci)
        {
            CultureInfo.DefaultThreadCurrentCulture = ci;
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
        }

        /// <summary>
        /// Three steps: the mapped full tag, then the PlatformCulture match, then English.
        /// </summary>
        public override CultureInfo GetCurrentCultureInfo()
        {
            var androidLanguage = Locale.Default.ToString().Replace("_", "-"); // turns "en_US" into "en-US"
            var netLanguage = AndroidToDotnetLanguage(androidLanguage);
            //dirty, but works for the languages we have currently:
            
            try
            {
                // The first attempt uses the mapped tag as is, e.g. "de-CH".
                return new CultureInfo(netLanguage);

            }
            catch (CultureNotFoundException)
            {
                try
                {
                    var platCulture = new PlatformCulture(netLanguage); //PCL helper class
                    return new CultureInfo(ToDotnetFallbackLanguage(platCulture)); //find closest match
                    
                }
                catch (CultureNotFoundException)
                {
                    return new CultureInfo("en"); //final fallback if nothing else helps - use english
                }
            }
        }

        /// <summary>
        /// Only tags listed here are rewritten; all others pass through unchanged and rely on the
        /// fallbacks in GetCurrentCultureInfo. Example: "gsw-CH" becomes "de-CH".
        /// </summary>
        string AndroidToDotnetLanguage(string androidLanguage)
        {
            var netLanguage = androidLanguage;
            //certain languages need to be converted to CultureInfo equivelent
            switch (androidLanguage)
            {
                case "ms-BN": // "Malaysian (Brunei)" not supported .NET culture
                case "ms-MY": // "Malaysian (Malaysia)" not supported .NET culture
                case "ms-SG": // "Malaysian (Singapore)" not supported .NET culture
                    netLanguage = "ms"; // closest supported
                    break;
                case "in-ID": // "Indonesian (Indonesia)" has different code in our .NET Resx
                    netLanguage = "id-ID"; // correct code for .NET
                    break;
                case "gsw-CH":
                    netLanguage = "de-CH";
                    break;
              
            }
            return netLanguage;
        }

        /// <summary>
        /// Runs only after the full tag was rejected. PlatformCulture.LanguageCode becomes the
        /// culture name, except "gsw", which maps to "de-CH".
        /// </summary>
        private string ToDotnetFallbackLanguage(PlatformCulture platCulture)
        {
            var netLanguage = platCulture.LanguageCode; 
            switch (platCulture.LanguageCode)
            {
                case "gsw":
                    netLanguage = "de-CH"; // equivalent to German (Switzerland) for this app
                    break;
            
            }
            return netLanguage;
        }
    }
}
