using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.ViewModels;
using Xamarin.Forms;
using Xunit;

namespace EvroTro.Tests
{
	public class LoginPageViewModelTests
	{
		[Fact]
		public void Refuses_an_empty_login_and_an_invalid_one_with_an_error_message()
		{
			using (var app = new StartedApp())
			{
				var loginPage = ((NavigationPage)app.MainPage).CurrentPage;
				var viewModel = Assert.IsType<LoginPageViewModel>(loginPage.BindingContext);

				viewModel.Login = "";
				viewModel.OnLoginButtonClickedCommand.Execute(null);
				StartedApp.WaitFor(() => app.ConsoleOutput.Contains("[Error] " + PortableResources.Please_enter_your_login));
				Assert.Contains("[Error] " + PortableResources.Please_enter_your_login, app.ConsoleOutput);

				viewModel.Login = "max";
				viewModel.Password = "secret";
				viewModel.OnLoginButtonClickedCommand.Execute(null);
				var invalidLogin = "[Error] " + PortableResources.LoginPageViewModel_OnLoginButtonClicked_The_login_you_entered_is_invalid_;
				StartedApp.WaitFor(() => app.ConsoleOutput.Contains(invalidLogin));
				Assert.Contains(invalidLogin, app.ConsoleOutput);

				Assert.Same(loginPage, ((NavigationPage)app.MainPage).CurrentPage);
			}
		}
	}
}
