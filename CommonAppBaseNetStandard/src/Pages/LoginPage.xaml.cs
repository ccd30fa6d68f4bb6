/*
 * Chains the Completed events of the login form's entries: login moves focus to password, then
 * password goes to the subdomain entry if it is shown, otherwise submits.
 */
using System;
using CommonAppBaseNetStandard.ViewModels;
using Xamarin.Forms;

namespace CommonAppBaseNetStandard.Pages
{
	public partial class LoginPage : MVVMContentPage
	{
		public LoginPage (PageViewModel viewModel)
			: base (viewModel)
		{
			InitializeComponent ();
		}


		private void PasswordEntry_OnCompleted (object sender, EventArgs e)
		{
			if (SubdomainEntry.IsVisible) {
				SubdomainEntry.Focus ();
			}
			else {
				// Acts as if the login button was tapped, so pressing Enter submits the form.
				LoginButton.SendClicked ();
			}
		}

		private void LoginEntry_OnCompleted (object sender, EventArgs e)
		{
			PasswordEntry.Focus ();
		}
	}
}
