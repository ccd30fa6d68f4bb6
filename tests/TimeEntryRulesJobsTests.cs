/*
 * Each test starts a new app harness, changes a user's account settings in the harness server's
 * store, and then drives the tabs and view models the way a user would. It then waits for output,
 * for pages or for stored entries. The server-side changes are made before logging in or before
 * forcing a sync, so the app receives them. DownloadTeamEntriesAsync turns on team reports locally
 * and forces a resync, which brings in entry 41 from another user. The harness is disposed at the
 * end of each test by the await using block.
 */
using System;
using System.Linq;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Localized;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.ViewModels;
using CommonAppBaseNetStandard.ViewModels.EntityLists;
using CommonAppBaseNetStandard.Pages;
using Xamarin.Forms;
using Xunit;
using Task = System.Threading.Tasks.Task;

namespace EvroTro.Tests
{
    /// <summary>
    /// The booking deadline and the rights on time entries, as the server's account settings set them
    /// and the time-entries tab, the add page and the details page apply them.
    /// </summary>
    public class TimeEntryRulesJobsTests
    {
        /// <summary>
        /// Looks the user up by ID in the server store, and First throws if that ID is absent. The
        /// returned settings object is edited in place.
        /// </summary>
        private static EvroTroServer.AccountSetting ServerSettings(AppHarness app, int userID) => app.Server.Store.Users.First(u => u.ID == userID).Settings;

        /// <summary>What switching on the team reports in the settings does: a full time-entry resync that fetches the team's entries.</summary>
        private static async Task DownloadTeamEntriesAsync(Page tabs)
        {
            var settings = AppHarness.Get<IAccountSettingsService<AccountSetting>>();
            // Both values are set in one Update call, so the forced sync below sees them together.
            settings.Update(s => { s.TeamTimeEntryReportsEnabled = true; s.TimeEntryHistorySizeDays = 0; });
            UserSteps.AdministrationTab(tabs).ForceSyncCommand.Execute(null);
            // The sync command returns before the download finishes, so the test polls for entry
            // 41 instead of asserting at once.
            await Poll.Until(() => AppHarness.Get<IRepository<TimeEntry>>().LoadAll().Any(t => t.ID == 41), "bernd's entry 41 downloaded");
        }

        [Fact]
        public async Task An_entry_before_the_weekly_booking_deadline_is_refused()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                // User 2 is the account that LogInAsync uses when no credentials are given, and
                // the tests below that change user 2 rely on this too.
                ServerSettings(app, 2).BookingDeadlineType = 3; // weekly: nothing before this week's Monday
                var tabs = await app.LogInAsync();
                // Today minus seven days falls in the previous week on any weekday. That keeps it
                // before this week's Monday, because the test date is relative to today.
                var lastWeek = DateTime.Today.AddDays(-7);

                await UserSteps.AddTimeEntryAsync(app, tabs, lastWeek, 8, 9);

                await Poll.ForOutput(app, Time.Die_Startzeit_des_Zeiteintrags_liegt_vor_dem_Buchungsschluss_);
                // DateTime.Today has a midnight time, so comparing StartTime.Date with lastWeek
                // matches any entry stored on that day.
                Assert.Empty(AppHarness.Get<IRepository<TimeEntry>>().LoadAll().Where(t => t.StartTime.Date == lastWeek));
            }
        }

        [Fact]
        public async Task A_stop_watch_only_user_may_not_alter_a_stopped_entry()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                ServerSettings(app, 3).ForbiddenTimeEntryTypes = 6; // duration and start/end forbidden: stop watch only
                // Bernd is user 3, whose server settings were changed just above.
                var tabs = await app.LogInAsync("bernd@musterbau.example", "bernd-pass");

                var details = await UserSteps.OpenDetailsAsync(app, tabs, 42); // bernd's entry of yesterday
                details.EditCommand.Execute(null);

                // The edit attempt has to fail in three visible ways: the button hides, an error
                // is written, and no edit page opens.
                Assert.False(details.EditButtonVisible);
                await Poll.ForOutput(app, "[Error] " + PortableResources.You_are_not_allowed_to_alter_time_entries_retroactively__Please_contact_your_superior_if_you_need_to_make_any_corrections_);
                // PagesShown holds every page the harness displayed, so this proves the edit page
                // never opened, not merely that it closed again.
                Assert.DoesNotContain(app.PagesShown, p => p is AddOrEditTimeEntryPage);
            }
        }

        [Fact]
        public async Task Another_users_entry_is_read_only_without_the_right_to_write_for_all_users()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                ServerSettings(app, 2).CanWriteTimeEntriesForAllUsers = false;
                var tabs = await app.LogInAsync();
                await DownloadTeamEntriesAsync(tabs);

                var details = await UserSteps.OpenDetailsAsync(app, tabs, 41); // bernd's entry of 2 days ago

                // The explanation text is checked by exact equality with the resource, so it must
                // be the other-user reason and not some other one.
                Assert.Equal(PortableResources.You_cannot_modify_or_delete_this_time_entry_since_it_belongs_to_different_user_, details.TimeEntryNotWriteableExplanation);
                Assert.False(details.DeleteButtonIsVisible);
            }
        }

        [Fact]
        public async Task Other_users_entries_are_hidden_once_the_right_to_read_them_is_withdrawn()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                var tabs = await app.LogInAsync();
                await DownloadTeamEntriesAsync(tabs);
                var list = UserSteps.TimeEntriesTab(tabs);
                // The filter's starting state is not fixed, so it is toggled only when it is on,
                // which leaves the list showing all users' entries.
                if (list.TimeEntriesAreFiltered)
                    list.ToggleFilterCommand.Execute(null); // all users' entries
                list.RightSwipeCommand.Execute(null);
                list.RightSwipeCommand.Execute(null); // 2 days ago: bernd's entry 41
                await Poll.Until(() => list.ListItems.OfType<TimeEntryViewModel>().Any(t => t.TimeEntry.ID == 41), "bernd's entry 41 in the list");

                // The right is withdrawn only after entry 41 is already listed and stored, so the
                // test tells hiding apart from never downloading.
                ServerSettings(app, 2).CanReadTimeEntriesForAllUsers = false;
                AppHarness.Get<IAccountSettingsService<AccountSetting>>().Update(s => s.ForceAccountSettingsSyncOnNextFullSync = true);
                UserSteps.AdministrationTab(tabs).ForceSyncCommand.Execute(null);
                // The test waits until the local settings show the withdrawn right before it
                // reloads the list.
                await Poll.Until(() => !AppHarness.Get<IAccountSettingsService<AccountSetting>>().Load().CanReadTimeEntriesForAllUsers, "the withdrawn right synchronised");
                // Leaving the day and coming back makes the list load that day again under the new
                // settings.
                list.RightSwipeCommand.Execute(null);
                list.LeftSwipeCommand.Execute(null); // back to the day: the list is read again

                Assert.DoesNotContain(list.ListItems.OfType<TimeEntryViewModel>(), t => t.TimeEntry.ID == 41);
                Assert.Contains(AppHarness.Get<IRepository<TimeEntry>>().LoadAll(), t => t.ID == 41); // still stored, only hidden
            }
        }

        [Fact]
        public async Task The_team_to_book_for_offers_only_users_one_may_write_for()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                ServerSettings(app, 2).CanWriteTimeEntriesForAllUsers = false;
                var tabs = await app.LogInAsync();
                // This local setting enables the team selection on the add page.
                AppHarness.Get<IAccountSettingsService<AccountSetting>>().Update(s => s.TeamTimeEntryCreationEnabled = true); // settings: team functions on
                UserSteps.TimeEntriesTab(tabs).AddCommand.Execute(null);
                var add = (AddTimeEntryPageViewModel)(await app.WaitForPageAsync<AddOrEditTimeEntryPage>()).BindingContext;

                add.SelectTeamCommand.Execute(null);
                var team = (UserListPageViewModel)(await app.WaitForPageAsync<UserListPage>()).BindingContext;

                // The user list is grouped, so the groups are flattened before their IDs are
                // taken. Only user 2, the one logged in, may be offered.
                Assert.Equal(new[] { 2 }, team.ListItems.SelectMany(g => g).Select(u => u.Item.ID).ToArray());
            }
        }
    }
}
