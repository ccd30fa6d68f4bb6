/*
 * Builds the standard app. After the base constructor has run, the notification policies are added
 * to the shared notifications service, and then the page factory creates the main page. Every
 * service is fetched through DependencyInjectorBase.CreateInstance rather than passed in.
 */
using System;
using CommonAppBaseNetStandard;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.PlatformServices;
using CommonAppBaseNetStandard.Services.Notifications.Policies;
using CommonAppBaseNetStandard.UI;
using SimpleInjector;
using StandardAppBase.NetStandard.ViewModels;
using Xamarin.Forms;
using static CommonAppBaseNetStandard.BusinessLayer.Notification;

namespace StandardAppBase.NetStandard
{
	public class App : AbstractAppBase
	{
		public App(IClientSpecificParameters clientSpecificParameters, Action<Container> registerAction)
			: base(clientSpecificParameters, registerAction)
		{
			// Runs before MainPage is assigned, so the policies are already in the list when the
			// first page is created.
			AddNotificationPolicies();
			MainPage = DependencyInjectorBase.CreateInstance<IStandardAppPageFactory>().CreateMainPage();
		}

		// the notifications a page shows after a synchronisation, the most urgent first (nothing else adds the policies)
		private static void AddNotificationPolicies()
		{
			var settings = DependencyInjectorBase.CreateInstance<IAccountSettingsService<AccountSetting>>();
			var navigation = DependencyInjectorBase.CreateInstance<INavigation>();
			var pageFactory = DependencyInjectorBase.CreateInstance<ITimeTrackingPageFactory>();
			// The time-entries policy is delivered as an alert. The sync-error, overdue-sync and
			// offline policies are toasts. The API-key policy is given no delivery method. The
			// overdue policy gets 24 * 60 = 1440 as its limit.
			DependencyInjectorBase.CreateInstance<INotificationsService>().Policies.AddRange(new INotificationPolicy[]
			{
				new LoginAgainOnAPIKeyInvalidatedPolicy(4, settings, navigation, pageFactory),
				new TimeEntriesCouldNotBeSynchedNotificationPolicy(3, DependencyInjectorBase.CreateInstance<IEntityService<TimeEntry>>(), DeliveryMethods.Alert, pageFactory, navigation, settings),
				new SyncErrorOccurredNotificationPolicy(2, settings, DeliveryMethods.Toast),
				new OverdueSyncNotificationPolicy(1, settings, 24 * 60, DeliveryMethods.Toast),
				new AppIsOfflineNotificationPolicy(0, DependencyInjectorBase.CreateInstance<IInternetStatusService>(), DeliveryMethods.Toast)
			});
		}
	}
}
