/*
 * Bootstraps the app: the constructor first constructs a fixed list of calendar types, then
 * initializes the dependency container through DependencyInjector.Init and stamps the account
 * settings with the start time. The lifecycle overrides resolve their services from
 * DependencyInjectorBase, so they depend on that container being set up in the constructor.
 * OnStart logs, sends an "AppStart" analytics event carrying orientation and device type, and then
 * asks for beta-test participation. OnSleep and OnResume only log.
 */
using System;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.DependencyInjection;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.UI;
using CommonAppBaseNetStandard.EntityServices;
using SimpleInjector;
using Xamarin.Forms;
using CommonAppBaseNetStandard.BusinessLayer;

namespace CommonAppBaseNetStandard
{
    public class AbstractAppBase : Application
    {
        /// <summary>
        /// Constructs one instance of each listed calendar type and discards it, so each type is
        /// referenced from code; the log line states that these calendars are required at run time.
        /// </summary>
        private static void PreventLinkerFromStrippingCommonLocalizationReferences()
        {
            Console.WriteLine("preventing linker from stripping calendars which are actually required");
            new System.Globalization.GregorianCalendar();
            new System.Globalization.PersianCalendar();
            new System.Globalization.UmAlQuraCalendar();
            new System.Globalization.ThaiBuddhistCalendar();
            new System.Globalization.PersianCalendar();
            new System.Globalization.HebrewCalendar();
            new System.Globalization.HijriCalendar();
            new System.Globalization.JapaneseCalendar();
            new System.Globalization.JulianCalendar();
            new System.Globalization.KoreanCalendar();
            new System.Globalization.KoreanLunisolarCalendar();
            new System.Globalization.TaiwanLunisolarCalendar();
            new System.Globalization.TaiwanCalendar();
            new System.Globalization.ChineseLunisolarCalendar();
            new System.Globalization.JapaneseLunisolarCalendar();
        }

        /// <summary>
        /// The calendar step runs before Init, so it has happened before any service is created
        /// from the container.
        /// </summary>
        public AbstractAppBase(IClientSpecificParameters clientSpecificParameters, Action<Container> registerAction)
        {
            PreventLinkerFromStrippingCommonLocalizationReferences();
            Init(clientSpecificParameters, registerAction);
        }

        protected override void OnStart()
        {
            DependencyInjectorBase.CreateInstance<ILogger>().Debug("App.OnStart()");
            var clientSpecificParameters = DependencyInjectorBase.CreateInstance<IClientSpecificParameters>();
            // The event carries two keys: the orientation's enum name and the device type string
            // from the registered client parameters.
            DependencyInjectorBase.CreateInstance<IAnalyticsService>().TrackEvent("AppStart", new System.Collections.Generic.Dictionary<string, string>
            {
                { "ScreenOrientation", clientSpecificParameters.Orientation.ToString()},
                { "DeviceType", clientSpecificParameters.DeviceType}
            });
            // Runs after the analytics event has been sent, so any survey prompt follows the start
            // tracking.
            DependencyInjectorBase.CreateInstance<IBetaTestSurveyService>().PromptForParticipation();
        }

        protected override void OnSleep()
        {
            DependencyInjectorBase.CreateInstance<ILogger>().Debug("App.OnSleep()");
        }

        protected override void OnResume()
        {
            DependencyInjectorBase.CreateInstance<ILogger>().Debug("App.OnResume()");
        }

        /// <summary>
        /// The container must be initialized first, because the very next step resolves the account
        /// settings service from it.
        /// </summary>
        private static void Init(IClientSpecificParameters clientSpecificParameters, Action<Container> registerAction)
        {
            DependencyInjector.Init(clientSpecificParameters, registerAction);

            // Update receives a delegate that changes the loaded setting in place; only
            // AppStartTime is set here.
            DependencyInjectorBase.CreateInstance<IAccountSettingsService<AccountSetting>>().Update(delegate (AccountSetting accountSetting)
            {
                accountSetting.AppStartTime = DateTimeProvider.Now;
            });
        }
    }
}
