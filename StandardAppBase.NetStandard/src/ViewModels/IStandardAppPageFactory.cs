using System;
using CommonAppBaseNetStandard.UI;
using Xamarin.Forms;

namespace StandardAppBase.NetStandard.ViewModels
{
    /// <summary>
    /// Creates the pages of the standard app: the main page, its tabs and the pages they open.
    /// </summary>
    public interface IStandardAppPageFactory : ITimeTrackingPageFactory
    {
        Page CreateMainPage();
        Page CreateTimeEntriesPage(Action<string> tabBarTitleSetter);
        Page CreateAdministrationPage(Action<string> tabbedPageTitleSetter);
        /// <summary>
        /// True returns the tabs inside a NavigationPage.
        /// </summary>
        Page CreateTabbedPage(bool WrappedInsideNavigationPage);
        /// <summary>
        /// Declared new, so it hides the ITimeTrackingPageFactory member of that name. Calls made
        /// through that interface reach the other member.
        /// </summary>
        new Page CreateAddTimeEntryPage(DateTime date, Action<DateTime, bool> onTimeEntryCreatedAction);
    }
}
