/*
 * Checks the two ways a fresh harness can open: with the login page, and after LogInAsync with a
 * tabbed page that has three children.
 */
using System.Linq;
using System.Threading.Tasks;
using CommonAppBaseNetStandard.Pages;
using Xunit;

namespace EvroTro.Tests
{
    public class StartTests
    {
        [Fact]
        public async Task A_first_start_shows_the_login_page()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                Assert.IsType<LoginPage>(app.CurrentPage);
            }
        }

        [Fact]
        public async Task Logging_in_synchronises_and_shows_the_tabbed_page_with_its_three_tabs()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                var tabs = await app.LogInAsync();

                Assert.Equal(3, ((Xamarin.Forms.TabbedPage)tabs).Children.Count);
            }
        }
    }
}
