/*
 * Starts the Android app. It initializes Xamarin.Forms and the dialog plugins, then loads the
 * shared App with the Android parameters and a callback that registers the Android implementations
 * in the SimpleInjector container. It also tells the shared dialog base class about pause and
 * resume, and tells NavigationWrapper of back-button pops before they happen.
 */
using Android.App;
using Android.OS;
using CommonAppBase.Services;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.PlatformServices;
using CommonAppBaseNetStandard.Services;
using CommonAppBaseNetStandard.SyncManagers;
using CommonAppBaseNetStandard.UI;
using Plugin.CurrentActivity;
using SharedLibrary.Android.Services;
using SimpleInjector;
using StandardAppBase.NetStandard;
using StandardAppBase.NetStandard.ViewModels;
using UnitTests.Synchronization.Proxies;
using UserDialogs;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace StandardApp.Android.V2.Droid
{
	public class MainActivity : FormsAppCompatActivity
	{
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			// Forms.Init has to run before any Forms page is created, so it comes before
			// LoadApplication.
			Forms.Init(this, bundle);
			CrossCurrentActivity.Current.Init(this, bundle);
			global::Acr.UserDialogs.UserDialogs.Init(this);
			var userDialogs = new AndroidUserDialogs();
			// The Acr plugin is initialized with this activity first, and only afterwards is its
			// instance wrapped by AndroidUserDialogs.
			userDialogs.Init(global::Acr.UserDialogs.UserDialogs.Instance);

			// Register is reached through this lambda, so the dialogs object created above is the
			// one the container hands out.
			LoadApplication(new App(new StandardAppParameters(), container => Register(container, userDialogs)));
		}

		private static void Register(Container container, AndroidUserDialogs userDialogs)
		{
			container.RegisterInstance<IMyUserDialogs>(userDialogs);
			// The logger resolves IClientSpecificParameters from the same container when it is
			// first requested, and logs at Debug level.
			container.RegisterSingleton<ILogger>(() => new NLogLogger(LogLevelTypes.Debug, container.GetInstance<IClientSpecificParameters>()));
			container.RegisterSingleton<IAnalyticsService, MSAppCenterAnalyticsService>();
			container.RegisterSingleton<IBackgroundThreadService, BackgroundThreadService>();
			// A plain Register gives a new instance on each resolve, whereas RegisterSingleton
			// gives one shared instance.
			container.Register<ILocalizationService, AndroidLocalizationService>();
			container.Register<IDomainSyncManager, StandardAppDomainSyncManager>();
			container.RegisterSingleton<ConcreteStandardAppPageFactory>();
			// Both page-factory interfaces resolve to the one ConcreteStandardAppPageFactory
			// singleton, so pages built through either interface share its state.
			container.Register<ITimeTrackingPageFactory>(() => container.GetInstance<ConcreteStandardAppPageFactory>(), Lifestyle.Singleton);
			container.Register<IStandardAppPageFactory>(() => container.GetInstance<ConcreteStandardAppPageFactory>(), Lifestyle.Singleton);
			container.Register<ILegacyDataImportService, AndroidLegacyDataImportService>();
			container.RegisterSingleton<IGPSService, DummyGPSService>();
			container.Register<INfcService, DummyNfcService>();
			container.Register<Plugin.Messaging.IEmailTask>(() => Plugin.Messaging.CrossMessaging.Current.EmailMessenger);
			container.Register<IEmailService, EmailService>();
			container.Register<IFileSharingService, FileSharingService>();
			container.Register<ISyncStatusNotificationService, AndroidSyncStatusNotificationService>();
			// The bug-reporting service gets the client parameters and the platform string
			// Android.
			container.Register<IBugReportingService>(() => new BugReportingService(container.GetInstance<IClientSpecificParameters>(), "Android"));
			container.Register<ISystemResourcesAssertionService, AndroidSystemResourcesAssertionService>();
		}

		protected override void OnResume()
		{
			base.OnResume();
			// The dialogs hear of resume after the activity has resumed, and hear of pause before
			// the activity pauses.
			UserDialogsBase.OnAppResume();
		}

		protected override void OnPause()
		{
			UserDialogsBase.OnAppPause();
			base.OnPause();
		}

		// The back button pops the navigation page without NavigationWrapper.PopAsync: the pages are told first all the same.
		public override void OnBackPressed()
		{
			NavigationWrapper.WillPop();
			base.OnBackPressed();
		}
	}
}
