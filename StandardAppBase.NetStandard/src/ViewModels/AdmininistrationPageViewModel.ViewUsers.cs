/*
 * Opens the user list from the administration view model, with the user IDs last chosen in the
 * account settings preselected.
 */
using System.Linq;

namespace StandardAppBase.NetStandard.ViewModels
{
	public partial class AdmininistrationPageViewModel
	{
		private async void ViewUsers()
		{
			// The selection callback is empty, so a choice made in the list is not stored from
			// here.
			await ProtectFromDoubleClickAsync(()=>Navigation.PushAsync(PageFactory.CreateUserListPage(_accountSettingsService.Load().LastSelectedUserIDs.ToList(),
			                                                                                          users => { },
			                                                                                          true)));
		}
	}
}
