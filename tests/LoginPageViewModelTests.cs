using System;
using System.IO;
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
			var console = new StringWriter();
			var originalOut = Console.Out;
			Console.SetOut(TextWriter.Synchronized(console));
			try
			{
				await using (var app = await AppHarness.StartAsync())
				{
					var loginPage = Assert.IsType<LoginPage>(app.CurrentPage);
					var viewModel = Assert.IsType<LoginPageViewModel>(loginPage.BindingContext);

					viewModel.Login = "";
					viewModel.OnLoginButtonClickedCommand.Execute(null);
					var emptyLogin = "[Error] " + PortableResources.Please_enter_your_login;
					await WaitForAsync(() => console.ToString().Contains(emptyLogin));
					Assert.Contains(emptyLogin, console.ToString());

					viewModel.Login = "max";
					viewModel.Password = "secret";
					viewModel.OnLoginButtonClickedCommand.Execute(null);
					var invalidLogin = "[Error] " + PortableResources.LoginPageViewModel_OnLoginButtonClicked_The_login_you_entered_is_invalid_;
					await WaitForAsync(() => console.ToString().Contains(invalidLogin));
					Assert.Contains(invalidLogin, console.ToString());

					Assert.Same(loginPage, app.CurrentPage);
				}
			}
			finally
			{
				Console.SetOut(originalOut);
			}
		}

		private static async Task WaitForAsync(Func<bool> condition)
		{
			for (var waited = 0; waited < 100 && !condition(); waited++)
				await Task.Delay(100);
		}
	}
}
