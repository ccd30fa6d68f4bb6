using System.Linq;
using System.Threading.Tasks;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.UI;
using CommonAppBaseNetStandard.ViewModels;
using Xamarin.Forms;
using Xunit;
using Task = System.Threading.Tasks.Task;

namespace EvroTro.Tests
{
	public class AddEditClientPageViewModelTests
	{
		[Fact]
		public async Task Saving_a_new_client_stores_it_in_the_database_and_returns_to_the_previous_page()
		{
			await using (var app = await AppHarness.StartAsync())
			{
				var navigation = AppHarness.Get<INavigation>();
				int? newClientID = null;
				var page = AppHarness.Get<ITimeTrackingPageFactory>().CreateAddClientPage(false, id => newClientID = id);
				await navigation.PushAsync(page);
				var viewModel = Assert.IsType<AddEditClientPageViewModel>(page.BindingContext);

				viewModel.ClientName = "Acme Ltd";
				viewModel.Comment = "Key account";
				viewModel.SaveCommand.Execute(null);
				for (var waited = 0; waited < 100 && (newClientID == null || navigation.NavigationStack.Contains(page)); waited++)
					await Task.Delay(100);

				var client = AppHarness.Get<IEntityService<Client>>().LoadAll().Single();
				Assert.Equal("Acme Ltd", client.Name);
				Assert.Equal("Key account", client.Comment);
				Assert.Equal(newClientID, client.ID);
				Assert.True(client.ID < 0);
				Assert.DoesNotContain(page, navigation.NavigationStack);
			}
		}
	}
}
