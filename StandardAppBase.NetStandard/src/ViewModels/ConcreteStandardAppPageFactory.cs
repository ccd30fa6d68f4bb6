/*
 * Builds the tabbed main page from three tabs, reopens the tab that was last selected, and saves
 * each later change of tab to the account settings.
 */
using CommonAppBaseNetStandard;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.MiscServices;
using Xamarin.Forms;

namespace StandardAppBase.NetStandard.ViewModels
{
	public class ConcreteStandardAppPageFactory : StandardAppPageFactory
	{
		public ConcreteStandardAppPageFactory(ILogger logger) : base(logger)
		{
		}

		public override Page CreateTabbedPage(bool WrappedInsideNavigationPage)
		{
			var tabbedPage = new TabbedPage();
			// Each tab gets a setter that writes its own title onto the tabbed page, so the
			// visible title follows the tab that sets it.
			tabbedPage.Children.Add(CreateStopWatchPage(title => tabbedPage.Title = title));
			tabbedPage.Children.Add(CreateTimeEntriesPage(title => tabbedPage.Title = title));
			tabbedPage.Children.Add(CreateAdministrationPage(title => tabbedPage.Title = title));

			var accountSettingsService = DependencyInjectorBase.CreateInstance<IAccountSettingsService<AccountSetting>>();
			// The stored tab type is used as a child index, so its values must follow the order
			// the tabs are added in: 0 is the stop watch, 1 the time entries, 2 administration. A
			// value outside 0 to 2 throws on the indexer.
			tabbedPage.CurrentPage = tabbedPage.Children[(int)accountSettingsService.Load().LastSelectedTabType];
			// Maps back the other way: the index of the new current page is cast to the tab type
			// and saved on every change.
			tabbedPage.CurrentPageChanged += (sender, args) => accountSettingsService.Update(accountSetting =>
				accountSetting.LastSelectedTabType = (AccountSetting.LastSelectedTabIndexType)tabbedPage.Children.IndexOf(tabbedPage.CurrentPage));

			return WrappedInsideNavigationPage ? new NavigationPage(tabbedPage) : tabbedPage;
		}
	}
}
