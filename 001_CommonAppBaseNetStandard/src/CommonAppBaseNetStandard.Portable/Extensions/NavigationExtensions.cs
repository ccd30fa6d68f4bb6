using System.Linq;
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
			if (navigation.ModalStack.Any())
			{
				return navigation.ModalStack[navigation.ModalStack.Count - 1];
			}
			return navigation.NavigationStack[navigation.NavigationStack.Count - 1];
		}
	}
}
