using CommonAppBaseNetStandard.Helpers;
using Xamarin.Forms;
using Xunit;

namespace EvroTro.Tests
{
	public class NavigationExtensionsTests
	{
		[Fact]
		public async System.Threading.Tasks.Task GetCurrentPage_is_the_top_modal_page_else_the_top_of_the_stack()
		{
			var root = new ContentPage();
			var pushed = new ContentPage();
			var modal = new ContentPage();
			new Application().MainPage = new NavigationPage(root);
			await root.Navigation.PushAsync(pushed);
			Assert.Same(pushed, root.Navigation.GetCurrentPage());

			await pushed.Navigation.PushModalAsync(modal);
			Assert.Same(modal, root.Navigation.GetCurrentPage());

			await modal.Navigation.PopModalAsync();
			Assert.Same(pushed, root.Navigation.GetCurrentPage());
		}
	}
}
