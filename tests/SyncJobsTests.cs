/*
 * Drives synchronisation against the harness server. Data is added to the server store under its
 * lock, the app's sync state is aged by rewriting the account settings, and connectivity is cut
 * with CrossConnectivity.Offline, which each test resets in a finally block. Syncs are triggered
 * in the ways the app offers: switching tabs, pull to refresh, the back button, the add command,
 * the administration commands and the background service. They are checked through local entity
 * services, the settings, the sync manager's Busy flag and output messages.
 * ChangeTheServerRefusesAsync and AddLocalTimeEntry prepare a refused upload and unsynchronised
 * local entries for several tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.EntityServices;
using CommonAppBaseNetStandard.Extensions;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.Pages;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.Services;
using CommonAppBaseNetStandard.Services.Notifications.Policies;
using CommonAppBaseNetStandard.UI;
using CommonAppBaseNetStandard.ViewModels;
using Plugin.Connectivity;
using StandardAppBase.NetStandard.Pages;
using StandardAppBase.NetStandard.ViewModels;
using Xamarin.Forms;
using Xunit;
using Task = System.Threading.Tasks.Task;

namespace EvroTro.Tests
{
    /// <summary>Automatic and background synchronisation, notifications, synchronisation errors.</summary>
    public class SyncJobsTests
    {
        private static IAccountSettingsService<AccountSetting> SettingsService => AppHarness.Get<IAccountSettingsService<AccountSetting>>();

        private static TimeEntriesEntityService TimeEntries => AppHarness.Get<TimeEntriesEntityService>();

        /// <summary>
        /// Clients are looked up by name because a client added on the server gets its ID from the
        /// server store.
        /// </summary>
        private static bool ClientIsInDatabase(string name) => AppHarness.Get<IEntityService<Client>>().LoadAll(c => c.Name == name).Any();

        /// <summary>
        /// Adds an active client of company 1 with a new ID and a fresh change stamp. It holds
        /// store.Lock, the same lock the task insert further down takes.
        /// </summary>
        private static void AddClientOnServer(AppHarness app, string name)
        {
            var store = app.Server.Store;
            lock (store.Lock)
                store.Clients.Add(new EvroTroServer.Client { ID = store.NewId(), CompanyID = 1, Name = name, Comment = "", Active = true, LastChangeTime = store.Stamp() });
        }

        // As if the app had last synchronised that long ago.
        private static void LastSynchronisedAgo(TimeSpan ago) => SettingsService.Update(s =>
        {
            // Both times move back by the same amount, so every check sees an old sync. For
            // example, 11 minutes before 10:00 gives 9:49 for each.
            s.LastClientSideSynchronizationTime = DateTimeProvider.Now - ago;
            s.LastAutoSynchronizationAttemptedClientSideTime = DateTimeProvider.Now - ago;
        });

        [Fact]
        public async Task Coming_back_to_the_time_entries_tab_synchronises_by_itself_when_the_last_attempt_is_older_than_ten_minutes()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                var tabs = await app.LogInAsync();
                AddClientOnServer(app, "Neukunde Auto");
                // Eleven minutes is just past the ten-minute limit named in the test.
                LastSynchronisedAgo(TimeSpan.FromMinutes(11));

                // Switching away and back makes the time entries tab reappear, which is what
                // starts the automatic sync here.
                tabs.CurrentPage = tabs.Children.OfType<AdministrationPage>().Single();
                tabs.CurrentPage = tabs.Children.OfType<TimeEntriesPage>().Single();

                await Poll.Until(() => ClientIsInDatabase("Neukunde Auto"));
            }
        }

        [Fact]
        public async Task Pulling_down_the_time_entries_list_synchronises_and_reports_success()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                var tabs = await app.LogInAsync();
                AddClientOnServer(app, "Neukunde Zug");
                var timeEntries = (TimeEntriesPageViewModel)tabs.Children.OfType<TimeEntriesPage>().Single().BindingContext;

                timeEntries.RefreshCommand.Execute(null);

                await Poll.ForOutput(app, PortableResources.Data_synchronization_with_EvroTro_servers_was_successful_);
                Assert.True(ClientIsInDatabase("Neukunde Zug"));
            }
        }

        [Fact]
        public async Task Failing_automatic_synchronisations_alert_at_most_once_a_day()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                var tabs = await app.LogInAsync();
                CrossConnectivity.Offline = true;
                try
                {
                    // Each pass ages the last attempt again and switches tabs, so two automatic
                    // syncs are attempted while offline.
                    for (var comingBack = 0; comingBack < 2; comingBack++)
                    {
                        LastSynchronisedAgo(TimeSpan.FromMinutes(11));
                        tabs.CurrentPage = tabs.Children.OfType<AdministrationPage>().Single();
                        tabs.CurrentPage = tabs.Children.OfType<TimeEntriesPage>().Single();
                        // Waits until the attempt time was written within the last minute and the
                        // sync manager is idle. The pause then lets any alert reach the output.
                        await Poll.Until(() => SettingsService.Load().LastAutoSynchronizationAttemptedClientSideTime > DateTimeProvider.Now.AddMinutes(-1) && !AppHarness.Get<CommonAppBaseNetStandard.SyncManagers.IDomainSyncManager>().Busy);
                        await Task.Delay(300);
                    }

                    var offline = PortableResources.You_do_not_seem_to_be_online__Please_check_your_internet_connection_and_try_again_;
                    // Two failed attempts must leave exactly one line with the offline message.
                    Assert.Single(app.Output.Split('\n'), line => line.Contains(offline));
                }
                finally
                {
                    CrossConnectivity.Offline = false;
                }
            }
        }

        [Fact]
        public async Task Going_back_from_an_entry_with_the_back_button_synchronises_silently()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                var timeEntries = UserSteps.TimeEntriesTab(await app.LogInAsync());
                // Moving the date three days back lists entry 40, which must be present before the
                // connection is cut.
                timeEntries.Date = DateTime.Today.AddDays(-3);
                await Poll.Until(() => timeEntries.ListItems.OfType<TimeEntryViewModel>().Any(r => r.ID == 40), "anna's entry of three days ago");
                CrossConnectivity.Offline = true;
                try
                {
                    await timeEntries.EditTimeEntry(timeEntries.ListItems.OfType<TimeEntryViewModel>().Single(r => r.ID == 40));
                    await app.WaitForPageAsync<TimeEntryDetailsPage>();

                    // The back button is pressed on the activity. The offline message shows that a
                    // sync was tried, and the list page must be current again.
                    app.Activity.OnBackPressed();

                    await Poll.ForOutput(app, PortableResources.You_do_not_seem_to_be_online__Please_check_your_internet_connection_and_try_again_);
                    Assert.IsType<TimeEntriesPage>(app.CurrentPage);
                }
                finally
                {
                    CrossConnectivity.Offline = false;
                }
            }
        }

        [Fact]
        public async Task With_local_entries_and_no_synchronisation_for_more_than_eight_days_no_new_entry_can_be_added_until_one_succeeds()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                var tabs = await app.LogInAsync();
                // A local entry combined with a last sync nine days ago exceeds the limit of 8
                // days that the message is formatted with.
                await AddLocalTimeEntry(userId: 2, comment: "lokal");
                LastSynchronisedAgo(TimeSpan.FromDays(9));
                CrossConnectivity.Offline = true;
                try
                {
                    var timeEntriesPage = tabs.Children.OfType<TimeEntriesPage>().Single();
                    ((TimeEntriesPageViewModel)timeEntriesPage.BindingContext).AddCommand.Execute(null);

                    await Poll.ForOutput(app, PortableResources.You_do_not_seem_to_be_online__Please_check_your_internet_connection_and_try_again_);
                    Assert.Contains(string.Format(CommonAppBaseNetStandard.Localized.Admin.Diese_App_wurde_bereits_sehr_mehr_als__0__Tagen_nicht_mehr_mit_der_EvroTro_Webseite_synchronisiert__Bis_zu_einer_erfolgreichen_Synchronisation_kann_daher_kein_weiterer_Zeiteintrag_erstellt_werden_, 8), app.Output);
                    // The add page must never have been shown.
                    Assert.DoesNotContain(app.PagesShown, p => p is AddOrEditTimeEntryPage);
                }
                finally
                {
                    CrossConnectivity.Offline = false;
                }
            }
        }

        [Fact]
        public async Task The_background_synchronisation_downloads_the_servers_changes_and_fails_quietly_offline()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                var tabs = await app.LogInAsync();
                AddClientOnServer(app, "Neukunde Hintergrund");
                // Only the client-side sync time is aged here.
                SettingsService.Update(s => s.LastClientSideSynchronizationTime = DateTimeProvider.Now.AddMinutes(-11));
                var administration = (AdmininistrationPageViewModel)tabs.Children.OfType<AdministrationPage>().Single().BindingContext;

                administration.DebugBackgroundRefreshCommand.Execute(null);

                // The client is checked right after the command, without waiting.
                Assert.True(ClientIsInDatabase("Neukunde Hintergrund"));
                CrossConnectivity.Offline = true;
                try
                {
                    // Offline, a direct call of the background synchronisation must return false.
                    Assert.False(BackgroundSynchronizationService.PerformBackgroundSynchronization());
                }
                finally
                {
                    CrossConnectivity.Offline = false;
                }
            }
        }

        [Fact]
        public async Task The_login_again_policy_takes_the_user_to_the_login_page_after_a_synchronisation_with_failed_credentials()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                var tabs = await app.LogInAsync();
                // The stored flag marks the current credentials as failed, so the next sync must
                // lead to the login page with the invalid API key message.
                SettingsService.Update(s => s.LoginWithCurrentCredentialsHasFailed = true);
                var timeEntries = (TimeEntriesPageViewModel)tabs.Children.OfType<TimeEntriesPage>().Single().BindingContext;

                timeEntries.RefreshCommand.Execute(null);

                await app.WaitForPageAsync<LoginPage>();
                await Poll.ForOutput(app, PortableResources.Invalid_API_key__Please_re_enter_your_login_and_password_);
            }
        }

        [Fact]
        public async Task A_disabled_customer_account_fails_the_synchronisation_without_asking_to_log_in_again()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                var tabs = await app.LogInAsync();
                // The login's own sync is awaited first, so the company is disabled only for the
                // sync started by the refresh.
                await Poll.Until(() => !AppHarness.Get<CommonAppBaseNetStandard.SyncManagers.IDomainSyncManager>().Busy, "the synchronisation after the login");
                app.Server.Store.Companies.Single().Active = false;
                var timeEntries = (TimeEntriesPageViewModel)tabs.Children.OfType<TimeEntriesPage>().Single().BindingContext;

                timeEntries.RefreshCommand.Execute(null);

                await Poll.ForOutput(app, PortableResources.Synchronisation_fehlgeschlagen__ + ": The customer account is disabled. Code #4");
                // The failure message carries the server's code, and the flag stays false, so this
                // failure does not send the user back to login.
                Assert.False(SettingsService.Load().LoginWithCurrentCredentialsHasFailed);
            }
        }

        [Fact]
        public async Task A_change_the_server_refuses_is_listed_as_synchronisation_error_and_a_retry_uploads_it_once_the_server_accepts()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                // The entry comes back reloaded with the sync error it kept.
                var (tabs, entry) = await ChangeTheServerRefusesAsync(app);
                var administration = (AdmininistrationPageViewModel)tabs.Children.OfType<AdministrationPage>().Single().BindingContext;

                administration.ViewSyncErrorsCommand.Execute(null);
                var errors = (SynchronizationErrorsPageViewModel)(await app.WaitForPageAsync<SynchronizationErrorsPage>()).BindingContext;

                Assert.Equal(entry.ID, errors.ListItems.Single().TimeEntry.ID);
                Assert.Equal(PortableResources.The_following_time_entry_could_not_be_uploaded_, errors.SyncStatusText);
                // Giving back the right to write all users' entries lets ForceSync upload the
                // change. The list must empty and the server must then hold the corrected comment.
                Anna(app).Settings.CanWriteTimeEntriesForAllUsers = true;
                errors.ForceSync();
                await Poll.Until(() => !errors.ListItems.Any());
                Assert.Equal("von Anna korrigiert", app.Server.Store.TimeEntries.Single(t => t.ID == entry.ID).Comment);
            }
        }

        [Fact]
        public async Task An_entry_made_offline_that_has_waited_36_hours_is_listed_among_the_synchronisation_errors()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                var tabs = await app.LogInAsync();
                CrossConnectivity.Offline = true;
                try
                {
                    // The first entry's creation time is two days back, more than 36 hours. Only
                    // that entry may appear in the list.
                    await AddLocalTimeEntry(userId: 2, comment: "vor zwei Tagen", made: DateTimeProvider.Now.AddDays(-2));
                    await AddLocalTimeEntry(userId: 2, comment: "eben");

                    ((AdmininistrationPageViewModel)tabs.Children.OfType<AdministrationPage>().Single().BindingContext).ViewSyncErrorsCommand.Execute(null);
                    var errors = (SynchronizationErrorsPageViewModel)(await app.WaitForPageAsync<SynchronizationErrorsPage>()).BindingContext;

                    // SequenceEqual against a one-element array checks both that the old entry is
                    // listed and that it is the only one.
                    await Poll.Until(() => errors.ListItems.Select(i => i.TimeEntry.Comment).SequenceEqual(new[] { "vor zwei Tagen" }), "the entry of two days ago, alone in the list");
                }
                finally
                {
                    CrossConnectivity.Offline = false;
                }
            }
        }

        [Fact]
        public async Task Exporting_the_synchronisation_errors_shares_a_csv_file_with_the_refused_entry()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                // The type is changed on the server before login, so the refused entry is exported
                // as a duration.
                app.Server.Store.TimeEntries.Single(t => t.ID == 41).TypeID = (int)CommonAppBaseNetStandard.Enums.TimeEntryType.Duration; // 8 hours 30
                await ChangeTheServerRefusesAsync(app);
                await AppHarness.Get<INavigation>().PushAsync(AppHarness.Get<ITimeTrackingPageFactory>().CreateSynchronizationErrorsPage());
                var errors = (SynchronizationErrorsPageViewModel)(await app.WaitForPageAsync<SynchronizationErrorsPage>()).BindingContext;

                // The second export runs after the first share appears in the output.
                errors.ExportCommand.Execute(null);
                await Poll.ForOutput(app, "[Share]");
                errors.ExportCommand.Execute(null);

                var shared = Path.Combine(app.DataPath, "outbox", PortableResources.SynchronizationErrors_csv);
                // Two share markers split the output into three parts, so the file is read only
                // after the second export.
                await Poll.Until(() => app.Output.Split("[Share]").Length == 3, "the second export shared");
                var lines = File.ReadAllLines(shared);
                // The file holds a header line and a single row for the refused entry.
                Assert.Equal(2, lines.Length);
                Assert.StartsWith("FirstName;LastName;Client;Project;Task;", lines[0]);
                Assert.StartsWith("Bernd;Bauer;Stadtwerke Nord;Umspannwerk Ost;Montage;", lines[1]);
                Assert.Contains(";;;;08:30;", lines[1]);
            }
        }

        [Fact]
        public async Task Discarding_the_refused_changes_of_an_entry_takes_the_servers_version_at_the_next_synchronisation()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                // this time the website deactivates the entry's project
                var (tabs, entry) = await ChangeTheServerRefusesAsync(app, store => { var project = store.Projects.Single(p => p.ID == 30); project.Active = false; project.LastChangeTime = store.Stamp(); });
                // The refusal text names the inactive project 30.
                Assert.Equal("Unauthorized write access attempt: the project 30 is unknown or inactive.", entry.LastSyncError);
                // The details page needs both IDs; Value throws if the entry has no client-side
                // ID.
                await AppHarness.Get<INavigation>().PushAsync(AppHarness.Get<ITimeTrackingPageFactory>().CreateTimeEntryDetailsPage(entry.ID, entry.ClientSideID.Value, false));
                var details = (TimeEntryDetailsViewModel)(await app.WaitForPageAsync<TimeEntryDetailsPage>()).BindingContext;
                Assert.True(details.DiscardChangesButtonVisible);

                // "1" is answered in advance for the confirmation that the discard raises.
                app.Answer("1");
                details.DiscardChangesCommand.Execute(null);
                await Poll.Until(() => !(app.CurrentPage is TimeEntryDetailsPage));
                ((AdmininistrationPageViewModel)tabs.Children.OfType<AdministrationPage>().Single().BindingContext).ForceSyncCommand.Execute(null);

                // After the forced sync the local comment is back to the server's empty value and
                // the error is cleared.
                await Poll.Until(() => TimeEntries.Load(entry.ID, false).Comment == "");
                Assert.Null(TimeEntries.Load(entry.ID, false).LastSyncError);
            }
        }

        /// <summary>
        /// Finds the server user by e-mail. Its right to write all users' entries is switched off
        /// by ChangeTheServerRefusesAsync and switched back on in the retry test.
        /// </summary>
        private static EvroTroServer.User Anna(AppHarness app) => app.Server.Store.Users.Single(u => u.Email == "anna@musterbau.example");

        // Anna, with the team functions on, corrects Bernd's entry; before she synchronises, the website takes her right to
        // write others' entries away (or does what refuse does), so the server refuses the upload (403) and the entry keeps the error.
        [Fact]
        public async Task A_forced_full_task_resynchronisation_also_fetches_a_task_deactivated_long_ago_and_then_ends()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                // deactivated 200 days ago: a normal synchronisation never downloads it
                var store = app.Server.Store;
                // The task is inactive and its change stamp lies 200 days back.
                var old = new EvroTroServer.TaskItem { ID = store.NewId(), CompanyID = 1, Description = "Altbau", Comment = "", Active = false, Billable = true, LastChangeTime = DateTime.Now.AddDays(-200) };
                lock (store.Lock)
                {
                    store.Tasks.Add(old);
                }
                var tabs = await app.LogInAsync();
                var tasks = AppHarness.Get<IEntityService<CommonAppBaseNetStandard.DataObjects.Task>>();
                Assert.False(tasks.Exists(old.ID));
                // The sync time after login is kept, so the wait below can tell when the forced
                // sync has finished.
                var lastSynchronisation = SettingsService.Load().LastClientSideSynchronizationTime;

                SettingsService.Update(s => s.ForceFullTasksReSyncOnNextSync = true); // as after a time entry whose task the app lacked
                UserSteps.AdministrationTab(tabs).ForceSyncCommand.Execute(null);

                // Once a later client-side sync time is stored, the old task must exist locally
                // and the flag must be cleared.
                await Poll.Until(() => SettingsService.Load().LastClientSideSynchronizationTime > lastSynchronisation, "the forced synchronisation finished");
                Assert.True(tasks.Exists(old.ID));
                Assert.False(SettingsService.Load().ForceFullTasksReSyncOnNextSync);
            }
        }

        /// <summary>
        /// Logs in, edits entry 41 locally and marks it changed, so the next sync uploads it. It
        /// then applies refuse to the server store, by default taking away the right to write all
        /// users' entries, and forces a sync. It returns once the entry carries a sync error,
        /// reloading the entry so the caller sees that error.
        /// </summary>
        private static async Task<(TabbedPage, TimeEntry)> ChangeTheServerRefusesAsync(AppHarness app, Action<EvroTroServer.Store> refuse = null)
        {
            app.Answer(PortableResources.Ja);
            var tabs = await app.LogInAsync();
            var entry = TimeEntries.Load(41, false);
            entry.Comment = "von Anna korrigiert";
            entry.ChangedSinceLastSynchronization = true;
            await TimeEntries.RunInTransaction(() => TimeEntries.UpdateAsync(entry));
            (refuse ?? (store => Anna(app).Settings.CanWriteTimeEntriesForAllUsers = false))(app.Server.Store);

            ((AdmininistrationPageViewModel)tabs.Children.OfType<AdministrationPage>().Single().BindingContext).ForceSyncCommand.Execute(null);

            await Poll.Until(() => TimeEntries.Load(41, false).LastSyncError != null);
            return (tabs, TimeEntries.Load(41, false));
        }

        /// <summary>
        /// Stores a start/end entry for project 30, task 21 and the given user directly in the
        /// local database, with a new client-side ID. When made is not passed, CreationTime is
        /// default(DateTime).
        /// </summary>
        private static async Task AddLocalTimeEntry(int userId, string comment, DateTime made = default)
        {
            // Starts two hours back, rounded down to the minute, and ends one hour later. For
            // example, at 14:37:20 the entry runs from 12:37 to 13:37.
            var start = DateTimeProvider.Now.AddHours(-2).RoundDownToMinute();
            var entry = new TimeEntry
            {
                ClientSideID = Guid.NewGuid(), ProjectID = 30, TaskID = 21, UserID = userId, Type = CommonAppBaseNetStandard.Enums.TimeEntryType.StartEnd,
                StartTime = start, EndTime = start.AddHours(1), Comment = comment, Billable = true, CreationTime = made
            };
            await TimeEntries.RunInTransaction(() => TimeEntries.AddAsync(entry));
        }
    }
}
