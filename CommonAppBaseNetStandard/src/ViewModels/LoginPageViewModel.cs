/*
 * Backs the login page. It collects login, password and an optional subdomain, validates them, and
 * navigates to either a database download page or the synchronization page. Subdomain writes
 * through to account settings, and the stored value wins when read. OnPageAppearing can prefill
 * the fields from stored settings and, on Android, submit automatically. OnLoginButtonClicked runs
 * inside ProtectFromDoubleClickAsync and checks inputs in a fixed order, showing only the first
 * error.
 */
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.EntityServices.Base;
using CommonAppBaseNetStandard.Extensions;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.PlatformServices;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.SyncManagers;
using CommonAppBaseNetStandard.UI;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Input;
using Xamarin.Forms;

namespace CommonAppBaseNetStandard.ViewModels
{
	public class LoginPageViewModel : PageViewModel
	{
		private readonly IAnalyticsService _analyticsService;
		private readonly IEntityService<User> _usersService;
		private readonly ILogger _logger;

		public LoginPageViewModel(IMyUserDialogs userDialogs, IClientSpecificParameters clientSpecificParameters,
			IAccountSettingsService<AccountSetting> accountSettingsService, INavigation navigation,
			ITimeTrackingPageFactory pageFactory,
			INotificationsService notificationsService, IDomainSyncManager domainSyncManager, IInternetStatusService internetStatusService,
			IAnalyticsService analyticsService, IEntityService<User> usersService, EntityIDUpdatePublisher entityIDUpdatePublisher,
			ILogger logger)
			: base(userDialogs, clientSpecificParameters, navigation, pageFactory, notificationsService, domainSyncManager, accountSettingsService, internetStatusService, entityIDUpdatePublisher)
		{
			_analyticsService = analyticsService;
			_usersService = usersService;
			_logger = logger;
			_accountSettingsService = accountSettingsService;
			OnLoginButtonClickedCommand = new Command(OnLoginButtonClicked);
		}

		public string Login { get; set; }
		public string Password { get; set; }

		public string Subdomain
		{
			// The stored settings value takes precedence. The local _subdomain is returned only
			// when the stored one is null.
			get { return _accountSettingsService.Load().Subdomain ?? _subdomain; }
			set
			{
				// The value is written to settings first, so the next read returns it through the
				// getter above.
				_accountSettingsService.Update(s => s.Subdomain = value);
				_subdomain = value;
			}
		}

		public bool SubdomainVisible
		{
			get
			{
				return _accountSettingsService.Load().SubdomainRequired;
			}
		}

		private string _subdomain;

		public string GreetingText
		{
			get
			{
				var accountSetting = _accountSettingsService.Load();

				// A CompanyID of 0 shows the first-login explanation. Otherwise the failed-login
				// flag chooses between asking to re-enter credentials and asking to sign in as
				// admin.
				if (accountSetting.CompanyID == 0)
				{
					return PortableResources.Login_Page_Explanation;
				}

				if (accountSetting.LoginWithCurrentCredentialsHasFailed)
				{
					return PortableResources.Please_Reenter_credentials;
				}
				else
				{
					return PortableResources.Please_Sign_In_As_Admin;
				}
			}
		}

		public override string PageTitle
		{
			get { return PortableResources.Login + CompanyNameSuffix; }
		}

		public ICommand OnLoginButtonClickedCommand { get; }

		public bool AutoSkipToSynchronization { get; set; }

		public bool JustCheckCredentials { get; set; }

		public override void OnPageAppearing(bool previousPageHasBeenPopped)
		{
			base.OnPageAppearing(previousPageHasBeenPopped);
			OnPropertyChanged(nameof(SubdomainVisible));

			_logger.Debug("LoginPageViewModel.OnPageAppearing has started. ");
			_logger.Debug($"AutoSkipToSynchronization: {AutoSkipToSynchronization} ");

			var accountSetting = _accountSettingsService.Load();

			// Prefills and auto-submits when the flag was set by the caller or when legacy data
			// was imported. Otherwise it only tracks an analytics event.
			if (AutoSkipToSynchronization || accountSetting.LegacyDataHasBeenImported)
			{
				// Only empty fields are filled from settings, so values the user already typed are
				// kept.
				if (Login.IsNothing())
				{
					Login = accountSetting.UserEmail;
					OnPropertyChanged(nameof(Login));
				}

				if (Password.IsNothing())
				{
					Password = accountSetting.Password;
					OnPropertyChanged(nameof(Password));
				}

				if (Subdomain.IsNothing())
				{
					Subdomain = accountSetting.Subdomain;
				}

				_logger.Debug("login: " + accountSetting.UserEmail + " ");
				_logger.Debug($"Password has value: {!Password.IsNothing()} ");
				_logger.Debug("skipping to synchronization...");

				// Cleared so the next appearance does not auto-submit because of this flag. A set
				// LegacyDataHasBeenImported still leads into this branch.
				AutoSkipToSynchronization = false;

				// Only Android submits automatically; other platforms just show the prefilled
				// form.
				if (ClientSpecificParameters.OSKind == OsKinds.Android)
				{
					OnLoginButtonClicked();
				}
			}
			else
			{
				// The event is tracked only when at least one user is stored locally.
				if (_usersService.LoadAll(false).Any())
				{
					_analyticsService.TrackEvent("LoginPage Appearing");
				}
			}
		}

		private async void OnLoginButtonClicked()
		{
			await ProtectFromDoubleClickAsync(async () =>
			{
				var accountSetting = _accountSettingsService.Load();

				if (Login.IsNothing())
				{
					UserDialogs.ShowError(PortableResources.Please_enter_your_login);
				}
				else if (Regex.IsMatch(Login, "^[0-9]+-[a-z0-9]{10,30}$"))
				{
					await Navigation.PushAsync(PageFactory.CreateDBDownloadPage(Login));
				}
				else if (!(APIKeyHelper.HasValidChecksum(Login) || Login.IsValidEmailAddress()))
				{
					UserDialogs.ShowError(PortableResources.LoginPageViewModel_OnLoginButtonClicked_The_login_you_entered_is_invalid_);
				}
				else if (Password.IsNothing())
				{
					UserDialogs.ShowError(PortableResources.Please_enter_your_password);
				}
				else if (Subdomain.IsNothing() && SubdomainVisible)
				{
					UserDialogs.ShowError(PortableResources.Please_enter_your_subdomain);
				}
				else
				{
					await Navigation.PushAsync(PageFactory.CreateSynchronizationPage(Login, Password, Subdomain, JustCheckCredentials));
					// Logs the email from the settings loaded at the start, not the Login that was
					// just entered.
					_logger.Debug("login: " + accountSetting.UserEmail + " ");
				}
			});
		}
	}
}
