/*
 * Checks that the login page refuses an empty login and an invalid one, each with an error message
 * printed under an "[Error]" prefix. Afterwards the same login page instance must still be the
 * current page, which shows that neither attempt navigated away.
 */
using System.Threading.Tasks;
using CommonAppBaseNetStandard.Pages;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.ViewModels;
using Xunit;

namespace EvroTro.Tests
{
	public class LoginPageViewModelTests
	{
		[Fact]
		public async Task Refuses_an_empty_login_and_an_invalid_one_with_an_error_message()
		{
			await using (var app = await AppHarness.StartAsync())
			{
				var loginPage = Assert.IsType<LoginPage>(app.CurrentPage);
				var viewModel = Assert.IsType<LoginPageViewModel>(loginPage.BindingContext);

				viewModel.Login = "";
				viewModel.OnLoginButtonClickedCommand.Execute(null);
				// The empty login is refused before any password is needed.
				await Poll.ForOutput(app, "[Error] " + PortableResources.Please_enter_your_login);

				viewModel.Login = "max";
				viewModel.Password = "secret";
				viewModel.OnLoginButtonClickedCommand.Execute(null);
				// A login with a password can still be refused as invalid before any page change.
				await Poll.ForOutput(app, "[Error] " + PortableResources.LoginPageViewModel_OnLoginButtonClicked_The_login_you_entered_is_invalid_);

				Assert.Same(loginPage, app.CurrentPage);
			}
		}
	}
}
