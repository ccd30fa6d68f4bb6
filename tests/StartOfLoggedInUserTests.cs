/*
 * Starts the Android activity on settings that already describe a logged-in, recently synchronised
 * user, and checks that the app opens straight to its three main tabs.
 */
using System.Linq;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Helpers;
using StandardApp.Android.V2.Droid;
using StandardAppBase.NetStandard.Pages;
using Xamarin.Forms;
using Xunit;
using Task = System.Threading.Tasks.Task;

namespace EvroTro.Tests
{
    public class StartOfLoggedInUserTests
    {
        [Fact]
        public async Task A_start_with_the_settings_of_a_logged_in_user_shows_the_tabbed_page_with_its_three_tabs()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                var users = AppHarness.Get<IRepository<User>>();
                // The user row is inserted in a transaction before the activity starts, so it
                // already exists when the app reads the settings.
                await users.RunInTransaction(() => users.AddAsync(new User { ID = 2, Title = "Anna Admin", FirstName = "Anna", LastName = "Admin", Email = "anna@musterbau.example" }));
                // A company, user, API key and a last client-side synchronisation time of now
                // together make the stored settings look like those of a signed-in account.
                AppHarness.Get<IAccountSettingsService<AccountSetting>>().Update(s =>
                {
                    s.CompanyID = 1;
                    s.UserID = 2;
                    s.ApiKey = "1-anna0key0musterbau7D";
                    s.LastClientSideSynchronizationTime = DateTimeProvider.Now;
                });

                // The lifecycle calls follow the platform order create, start, resume. The page is
                // checked while the activity is resumed, and pause and stop then wind it down.
                var activity = new MainActivity();
                activity.PerformCreate(null);
                activity.PerformStart();
                activity.PerformResume();

                // The main page must be a NavigationPage whose current page is the TabbedPage. The
                // child page types are compared in order.
                var tabs = Assert.IsType<TabbedPage>(Assert.IsType<NavigationPage>(Application.Current.MainPage).CurrentPage);
                Assert.Equal(new[] { typeof(StopWatchPage), typeof(TimeEntriesPage), typeof(AdministrationPage) }, tabs.Children.Select(c => c.GetType()));
                activity.PerformPause();
                activity.PerformStop();
            }
        }
    }
}
