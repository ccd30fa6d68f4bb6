/*
 * Drives the logged-in app through the administration tab and checks what each step leaves behind:
 * the navigation stack, the printed output, the local entity services and the stored account
 * settings. Every test starts its own AppHarness on a fresh temp data folder and a freshly started
 * server, and the await using block disposes it, closing the app and the server. Steps run
 * view-model commands directly, then wait for their effect. A dialog reads the lines queued by
 * app.Answer, so each Answer call has to come before the command that opens its dialog.
 */
using System;
using System.Linq;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Pages;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.ViewModels;
using CommonAppBaseNetStandard.ViewModels.EntityLists;
using StandardAppBase.NetStandard.ViewModels;
using Xamarin.Forms;
using Xunit;
using Task = System.Threading.Tasks.Task;

namespace EvroTro.Tests
{
    /// <summary>Users / team, the administration hub, the settings and logging out, from the administration tab.</summary>
    public class AdministrationJobsTests
    {
        /// <summary>
        /// Calls Load on every read, so an assertion sees what the app has saved by then rather
        /// than a value read earlier in the test.
        /// </summary>
        private static AccountSetting Settings => AppHarness.Get<IAccountSettingsService<AccountSetting>>().Load();

        private static INavigation Navigation => AppHarness.Get<INavigation>();

        [Fact]
        public async Task The_administration_hub_opens_each_of_its_pages()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                var admin = await UserSteps.OpenAdministrationAsync(app);
                Assert.True(admin.ClientAdministrationAllowed && admin.ProjectAdministrationAllowed && admin.TaskAdministrationAllowed);
                Assert.False(admin.AnySyncErrors);

                // Keeps the pushed page types in the order the commands ran, so the final
                // comparison checks both which page each command opens and that none is skipped.
                var pushed = new System.Collections.Generic.List<Type>();
                foreach (var open in new Action[] { () => admin.ViewClientsCommand.Execute(null), () => admin.ViewProjectsCommand.Execute(null),
                                                    () => admin.ViewTasksCommand.Execute(null), () => admin.ViewUsersCommand.Execute(null),
                                                    () => admin.ViewSyncErrorsCommand.Execute(null), () => admin.ViewSettingsCommand.Execute(null),
                                                    () => admin.SupportCommand.Execute(null) })
                {
                    open();
                    // The hub sits at index 0, so a depth of 2 means the command's page is on top
                    // at index 1. The pop below restores depth 1 for the next command; without it,
                    // the next push would make depth 3 and this condition would not be met.
                    await Poll.Until(() => Navigation.NavigationStack.Count == 2, "the page pushed");
                    pushed.Add(Navigation.NavigationStack[1].GetType());
                    await Navigation.PopAsync();
                }

                // Seven commands give seven types, matched by position: the fifth command,
                // ViewSyncErrorsCommand, must have opened SynchronizationErrorsPage.
                Assert.Equal(new[] { typeof(ClientListPage), typeof(ProjectListPage), typeof(TaskListPage), typeof(UserListPage),
                                     typeof(SynchronizationErrorsPage), typeof(SettingsPage), typeof(FeedbackAndSupportPage) },
                             pushed);
            }
        }

        [Fact]
        public async Task A_member_without_administration_rights_may_not_add_clients_projects_or_tasks()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                var admin = await UserSteps.OpenAdministrationAsync(app, "bernd@musterbau.example", "bernd-pass");

                Assert.False(admin.ClientAdministrationAllowed || admin.ProjectAdministrationAllowed || admin.TaskAdministrationAllowed);
                admin.ViewClientsCommand.Execute(null);
                // Checks both the view model's flag and the toolbar of the page on top, so a flag
                // set to false with a leftover Add item still fails.
                var clients = (ClientListPageViewModel)(await app.WaitForPageAsync<ClientListPage>()).BindingContext;
                Assert.False(clients.AddEntityVisible);
                Assert.DoesNotContain(((Page)app.CurrentPage).ToolbarItems, t => t.Text == "Add");
            }
        }

        [Fact]
        public async Task The_team_chosen_in_the_user_list_is_remembered_and_an_empty_team_is_refused()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                var admin = await UserSteps.OpenAdministrationAsync(app);
                admin.ViewUsersCommand.Execute(null);
                var users = (UserListPageViewModel)(await app.WaitForPageAsync<UserListPage>()).BindingContext;
                // ListItems is read only after UsersListRefreshed is true, and Single() below
                // throws unless there is exactly one department group.
                await Poll.Until(() => users.UsersListRefreshed, "the user list");
                Assert.Equal("Bauleitung", users.ListItems.Single().DepartmentName);
                Assert.Equal(new[] { "Anna Admin", "Bernd Bauer" }, users.ListItems.Single().Select(u => u.Name));

                // ToList takes a snapshot of the users selected at the start, so each tap can
                // change Selected without changing which users the loop visits; the taps are meant
                // to leave nobody selected.
                foreach (var selected in users.ListItems.Single().Where(u => u.Selected).ToList())
                {
                    await users.ItemTapped(null, new ItemTappedEventArgs(null, selected));
                }
                // Confirming with nobody selected must print the at-least-one-user message and
                // keep the user list on top instead of popping it.
                users.ConfirmCommand.Execute(null);
                await Poll.ForOutput(app, PortableResources.Please_select_at_least_one_user);
                Assert.IsType<UserListPage>(Navigation.NavigationStack.Last());

                // Now only the second user is selected, so confirming should pop the list back to
                // depth 1 and store that user's ID, 3, as the only remembered choice.
                await users.ItemTapped(null, new ItemTappedEventArgs(null, users.ListItems.Single().Single(u => u.Name == "Bernd Bauer")));
                users.ConfirmCommand.Execute(null);

                await Poll.Until(() => Navigation.NavigationStack.Count == 1, "the user list popped");
                Assert.Equal(new[] { 3 }, Settings.LastSelectedUserIDs);
            }
        }

        [Fact]
        public async Task A_member_who_may_write_only_for_himself_sees_only_himself_in_the_user_list()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                var admin = await UserSteps.OpenAdministrationAsync(app, "bernd@musterbau.example", "bernd-pass");
                admin.ViewUsersCommand.Execute(null);
                var users = (UserListPageViewModel)(await app.WaitForPageAsync<UserListPage>()).BindingContext;
                await Poll.Until(() => users.UsersListRefreshed, "the user list");

                Assert.Equal(new[] { "Bernd Bauer" }, users.ListItems.SelectMany(g => g).Select(u => u.Name));
            }
        }

        [Fact]
        public async Task Settings_refuse_a_too_small_history_and_turning_team_reports_on_resynchronises_the_teams_time_entries()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                var admin = await UserSteps.OpenAdministrationAsync(app);
                admin.ViewSettingsCommand.Execute(null);
                var settings = (SettingsPageViewModel)(await app.WaitForPageAsync<SettingsPage>()).BindingContext;
                Assert.Equal(string.Format(PortableResources.You_are_currently_logged_in_at__0__as__1___2_, "Muster Bau GmbH", "Anna", "Admin"), settings.LoginInfo);
                Assert.True(settings.ShowOfferReportsForOtherUsersSetting);
                // No entry of user 3 is stored before team reports are on, so the later wait for
                // two of them shows the download came from that change.
                Assert.DoesNotContain(AppHarness.Get<IEntityService<TimeEntry>>().LoadAll(t => true), t => t.UserID == 3);

                // 3 is below the minimum of 5 named in the expected message, so the dialog must
                // refuse it.
                app.Answer("3");
                settings.SelectCacheSizeCommand.Execute(null);
                await Poll.ForOutput(app, PortableResources.Please_enter_a_number_between_5_and_100_);

                settings.TeamTimeEntryReportsEnabled = true;
                // Clearing the recorded pages makes the wait below match only a
                // SynchronizationPage shown after this pop, not any shown earlier.
                app.PagesShown.Clear();
                await Navigation.PopAsync();

                await app.WaitForPageAsync<SynchronizationPage>();
                await Poll.Until(() => AppHarness.Get<IEntityService<TimeEntry>>().LoadAll(t => t.UserID == 3).Count() == 2, "the team's time entries in the app");
                Assert.True(Settings.TeamTimeEntryReportsEnabled);
            }
        }

        [Fact]
        public async Task A_longer_history_chosen_in_the_settings_downloads_the_older_time_entries()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                // Puts an entry 120 days old for user 2 on the server before logging in, taking
                // the store's lock because the server may read the same list while answering the
                // app. The default history does not reach it, as asserted after login; a history
                // of 150 days does, since 120 is within 150.
                var store = app.Server.Store;
                var day = DateTime.Today.AddDays(-120);
                var old = new EvroTroServer.TimeEntry { ID = store.NewId(), CompanyID = 1, UserID = 2, ProjectID = 30, TaskID = 20, Comment = "Alt", Billable = true, TypeID = 2,
                                                        ClientSideID = Guid.NewGuid(), StartTime = day.AddHours(8), EndTime = day.AddHours(9), LastChangeTime = store.Stamp() };
                lock (store.Lock)
                {
                    store.TimeEntries.Add(old);
                }
                var admin = await UserSteps.OpenAdministrationAsync(app);
                Assert.False(AppHarness.Get<IEntityService<TimeEntry>>().Exists(old.ID));
                admin.ViewSettingsCommand.Execute(null);
                var settings = (SettingsPageViewModel)(await app.WaitForPageAsync<SettingsPage>()).BindingContext;

                app.Answer("150");
                settings.SelectCacheSizeCommand.Execute(null);
                // "150 " with its trailing space matches the new size shown with its unit, but not
                // a longer number such as "1500".
                await Poll.Until(() => settings.CacheSizeValue.StartsWith("150 "), "the new history size");
                await Navigation.PopAsync();

                await Poll.Until(() => AppHarness.Get<IEntityService<TimeEntry>>().Exists(old.ID), "the older time entry in the app");
                Assert.Equal(150, Settings.TimeEntryHistorySizeDays);
            }
        }

        [Fact]
        public async Task Logging_out_asks_first_then_deletes_all_local_data_and_shows_the_login_page()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                var admin = await UserSteps.OpenAdministrationAsync(app);
                admin.ViewSettingsCommand.Execute(null);
                var settings = (SettingsPageViewModel)(await app.WaitForPageAsync<SettingsPage>()).BindingContext;
                // Added only locally, so it has not been sent to the server; the logout prompt is
                // expected to count it as 1 untransmitted entry.
                var unsent = new TimeEntry { UserID = 2, ProjectID = 30, TaskID = 21, Comment = "", Billable = true, TypeID = 2, ClientSideID = Guid.NewGuid(),
                                             StartTime = DateTime.Today.AddHours(7), EndTime = DateTime.Today.AddHours(8) };
                await AppHarness.Get<IEntityService<TimeEntry>>().AddAsync(unsent);

                // With no lines queued, the confirmation dialog is cancelled, so this first logout
                // attempt must keep all local data.
                app.Answer();
                settings.LogoutCommand.Execute(null);
                await Poll.ForOutput(app, PortableResources.Do_you_really_want_to_log_out_ + Environment.NewLine +
                                           string.Format(PortableResources._0__time_entries_which_have_not_yet_been_transmitted_to_the_EvroTro_server_will_be_deleted_, 1));
                // A cancelled logout gives nothing to wait for, so a fixed half-second pause lets
                // any deletion happen before checking that client 10 is still stored and the
                // settings page is still shown.
                await Task.Delay(500);
                Assert.True(AppHarness.Get<IEntityService<Client>>().Exists(10));
                Assert.IsType<SettingsPage>(app.CurrentPage);

                // This time an answer is queued, and the recorded pages are cleared so only a
                // LoginPage shown after this logout satisfies the wait.
                app.Answer("1");
                app.PagesShown.Clear();
                settings.LogoutCommand.Execute(null);

                await app.WaitForPageAsync<LoginPage>();
                Assert.Empty(AppHarness.Get<IEntityService<Client>>().LoadAll(c => true));
                Assert.Empty(AppHarness.Get<IEntityService<TimeEntry>>().LoadAll(t => true));
                Assert.Null(Settings.ApiKey);
            }
        }
    }
}
