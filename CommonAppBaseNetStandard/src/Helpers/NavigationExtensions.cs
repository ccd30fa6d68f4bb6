using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace CommonAppBaseNetStandard.Helpers
{
	/// <summary>
	/// Xamarin.Forms extensions
	/// </summary>
	public static class NavigationExtensions
	{
		/// <summary>
		/// Sort of useful WorkAround to get the actually displayed, current page...
		/// </summary>
		/// <param name="navigation">Navigation.</param>
		/// <returns>The currently displayed page, I guess.</returns>
		public static Page GetCurrentPage(this INavigation navigation)
		{
			// A modal page covers the navigation stack, so the top modal wins. If both stacks are
			// empty this throws.
			if (navigation.ModalStack.Any())
			{
				return navigation.ModalStack[navigation.ModalStack.Count - 1];
			}
			return navigation.NavigationStack[navigation.NavigationStack.Count - 1];
		}

		/// <summary>
		/// Makes the page the only page on the navigation stack (e.g. the main page after logging in, the login page after logging out).
		/// </summary>
		public static async Task ReplaceStackWithPage(this INavigation navigation, Page page)
		{
			// The new page is inserted under the root, and a pop to root without animation then
			// leaves it as the only page. InsertPageBefore needs a page to insert before, so an
			// empty stack gets a push instead.
			if (navigation.NavigationStack.Any())
			{
				navigation.InsertPageBefore(page, navigation.NavigationStack[0]);
				await navigation.PopToRootAsync(false);
			}
			else
			{
				await navigation.PushAsync(page);
			}
		}
	}
}
