using System.Linq;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.UI;
using CommonAppBaseNetStandard.ViewModels;
using Xamarin.Forms;
using Xunit;

namespace EvroTro.Tests
{
	public class AddEditClientPageViewModelTests
	{
		[Fact]
		public async System.Threading.Tasks.Task Saving_a_new_client_stores_it_in_the_database_and_returns_to_the_previous_page()
		{
			using (var app = new StartedApp())
			{
				var navigation = DependencyInjectorBase.CreateInstance<INavigation>();
				int? newClientID = null;
				var page = DependencyInjectorBase.CreateInstance<ITimeTrackingPageFactory>().CreateAddClientPage(false, id => newClientID = id);
				await navigation.PushAsync(page);
				var viewModel = Assert.IsType<AddEditClientPageViewModel>(page.BindingContext);

				viewModel.ClientName = "Acme Ltd";
				viewModel.Comment = "Key account";
				viewModel.SaveCommand.Execute(null);
				StartedApp.WaitFor(() => newClientID != null);

				var client = DependencyInjectorBase.CreateInstance<IEntityService<Client>>().LoadAll().Single();
				Assert.Equal("Acme Ltd", client.Name);
				Assert.Equal("Key account", client.Comment);
				Assert.Equal(newClientID, client.ID);
				Assert.True(client.ID < 0);
				StartedApp.WaitFor(() => navigation.NavigationStack.Count == 1);
				Assert.DoesNotContain(page, navigation.NavigationStack);
			}
		}
	}
}
