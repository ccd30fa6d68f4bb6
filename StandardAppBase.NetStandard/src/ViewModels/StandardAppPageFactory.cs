/*
 * Builds the app's pages and their view models, and picks the first page at start-up.
 * CreateMainPage loads account settings and sends the user to a login start page when credentials
 * or sync data are missing or stale, importing legacy data first when no API key exists; otherwise
 * it returns the tabbed page, which subclasses build. View models that need setup get their Init
 * call before their page is constructed.
 */
using System;
using StandardAppBase.NetStandard.Pages;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.EntityServices;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.Services;
using CommonAppBaseNetStandard.UI;
using CommonAppBaseNetStandard.ViewModels;
using SimpleInjector;
using Xamarin.Forms;

namespace StandardAppBase.NetStandard.ViewModels
{
	public abstract class StandardAppPageFactory : TimeTrackingPageFactory, IStandardAppPageFactory
	{
		private readonly ILogger _logger;

		public StandardAppPageFactory(ILogger logger)
		{
			_logger = logger;
		}

		/// <summary>
		/// After an explicit synchronization the tabbed page is built with false, unlike start-up
		/// where CreateMainPage passes true.
		/// </summary>
		public override Page CreatePageAfterExplicitSynchronization(bool firstSynchronization)
		{
			return CreateTabbedPage(false);
		}

		public Page CreateTimeEntriesPage(Action<string> tabBarTitleSetter)
		{
			return new TimeEntriesPage(CreateModel<TimeEntriesPageViewModel>(),tabBarTitleSetter);
		}

		public Page CreateAdministrationPage(Action<string> tabbedPageTitleSetter)
		{
			// Init runs before the page is built so the title setter exists when the page first
			// appears.
			var viewModel = CreateModel<AdmininistrationPageViewModel>();
			viewModel.Init(tabbedPageTitleSetter);
			return new AdministrationPage(viewModel);
		}
		
		public Page CreateMainPage()
		{
			var accountSettings = DependencyInjectorBase.CreateInstance<AccountSettingsService>().Load();

			// Any single condition sends the user to login. For example, a last client-side sync
			// 13 months ago is earlier than now minus one year, so the login page is returned even
			// with a valid API key and user ID.
			if (accountSettings.LoginWithCurrentCredentialsHasFailed 
			    || accountSettings.ApiKey == null 
			    || accountSettings.UserID == 0 
			    || accountSettings.LastClientSideSynchronizationTime < DateTimeProvider.Now.AddYears(-1))
			{
				bool dataImported = false;

				// The legacy import is tried only when no API key is stored, not when login failed
				// or the sync is stale.
				if (accountSettings.ApiKey == null)
				{
					dataImported = DependencyInjectorBase.CreateInstance<ILegacyDataImportService>().ImportData();
					_logger.Debug($"StandardAppPageFactory.CreateMainPage has started, data imported: {dataImported} ");
				}

				return CreateLoginStartPage(dataImported);
			}

			return CreateTabbedPage(true);
		}

		protected virtual StartPage CreateLoginStartPage(bool dataImported)
		{
			
			return new StartPage(CreateLoginPage(dataImported, false));
		}

		protected Page CreateStopWatchPage(Action<string> titleBarSetter)
		{
			var viewModel = CreateModel<StopWatchPageViewModel>();
			// Starts the stopwatch view model on today's date with the given title setter.
			viewModel.Init(DateTimeProvider.Today, titleBarSetter);
			
			return new StandardAppBase.NetStandard.Pages.StopWatchPage(viewModel);
		}

		public abstract Page CreateTabbedPage(bool WrappedInsideNavigationPage);

		/// <summary>
		/// Explicit interface implementation that forwards to the inherited CreateAddTimeEntryPage.
		/// </summary>
		Page IStandardAppPageFactory.CreateAddTimeEntryPage(DateTime date, Action<DateTime, bool> onTimeEntryCreatedAction)
		{
			return base.CreateAddTimeEntryPage(date, onTimeEntryCreatedAction);
		}
	}
}
