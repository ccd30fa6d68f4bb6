using Xamarin.Forms;

namespace StandardAppBase.NetStandard.Pages
{
    /// <summary>
    /// The page the app starts with when nobody is logged in: the login page inside a navigation page.
    /// </summary>
    public class StartPage : NavigationPage
    {
        /// <summary>
        /// No behaviour of its own: loginPage becomes the root of the navigation stack.
        /// </summary>
        public StartPage(Page loginPage) : base(loginPage)
        {
        }
    }
}
