/*
 * Drives the time-entry features end to end through a started app harness: each test logs in,
 * takes the view model behind the tabbed page's time-entries tab, runs its commands or calls page
 * handlers, and checks the pages shown, the local repository and the stub server's store. The
 * helpers share one pattern: they note how many pages have been shown, trigger an action, then
 * poll until a page of the expected type appears after that mark, so a page shown earlier never
 * ends the wait. Dialog answers are queued with app.Answer before the command that asks, and
 * messages are looked for in app.Output. Uploads and renumbering happen in the background, so
 * checks against the server or on server IDs poll instead of asserting at once.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Enums;
using CommonAppBaseNetStandard.Localized;
using CommonAppBaseNetStandard.Pages;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.ViewModels;
using CommonAppBaseNetStandard.ViewModels.EntityLists;
using StandardAppBase.NetStandard.Pages;
using StandardAppBase.NetStandard.ViewModels;
using Xamarin.Forms;
using Xunit;
using Task = System.Threading.Tasks.Task;

namespace EvroTro.Tests
{
    /// <summary>
    /// The time entries, driven through the app as it is joined: the tabbed page's
    /// time-entries and stop-watch tabs, the pages they push and their view models' commands.
    /// Seed (stubs/EvroTroServer/seed.json): anna's entry 40 three days ago 08:00–12:00 (project 30, task 20);
    /// bernd's entries 41 (two days ago) and 42 (yesterday).
    /// </summary>
    public class TimeEntryJobsTests
    {
        // --- helpers: log in, take a tab, tap a row as the XAML's ItemTapped handler does, wait for async commands ---

        private static async Task<(AppHarness app, TimeEntriesPageViewModel list, TimeEntriesPage page)> LogInAsync(string login = "anna@musterbau.example", string password = "anna-pass",
            bool teamFunctions = false, Action<EvroTroServer.Store> server = null)
        {
            // The optional action gets the stub server's store when the harness starts, so a test
            // can change seeded data, such as one user's settings, that the app then receives.
            var app = await AppHarness.StartAsync(h => server?.Invoke(h.Server.Store));
            if (teamFunctions)
            {
                // The answer is queued before the login call because the onboarding question comes
                // up during that login.
                app.Answer("1"); // onboarding: "also for your staff?" -> Ja
            }
            // Login ends on the tabbed page. Single makes the helper fail at once if the
            // time-entries tab is missing or appears twice.
            var tabs = (TabbedPage)await app.LogInAsync(login, password);
            var page = tabs.Children.OfType<TimeEntriesPage>().Single();
            // The page is returned as well as its view model, because tests need it for swipes,
            // for the private date picker field and for its Parent, the tabbed page.
            return (app, (TimeEntriesPageViewModel)page.BindingContext, page);
        }

        /// <summary>
        /// Calls the page's private ItemTapped handler by reflection, with the page as sender and
        /// the row as tapped item (no group), so a test tap runs the same code as a real tap. If
        /// the handler is renamed, GetMethod returns null and the Invoke throws.
        /// </summary>
        private static void Tap(Page page, object item) =>
            page.GetType().GetMethod("ListView_OnItemTapped", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(page, new object[] { page, new ItemTappedEventArgs(null, item) });

        /// <summary>
        /// Waits for a page of type T shown as a result of the tap. The count taken first marks
        /// where new pages begin, so pages of type T shown before the tap, such as an earlier list
        /// page, are skipped, and Last takes the newest match if several appeared.
        /// </summary>
        private static async Task<T> Pushed<T>(AppHarness app, Action tap) where T : Page
        {
            var count = app.PagesShown.Count;
            tap();
            await Poll.Until(() => app.PagesShown.Skip(count).OfType<T>().Any());
            return app.PagesShown.Skip(count).OfType<T>().Last();
        }

        /// <summary>
        /// Reads the time entries from the app's local repository again on every call, so polling
        /// on it sees changes made by background syncs.
        /// </summary>
        private static TimeEntry[] LocalEntries() => AppHarness.Get<IRepository<TimeEntry>>().LoadAll().ToArray();

        private static async Task ShowDay(TimeEntriesPageViewModel list, int daysAgo)
        {
            // Setting Date makes the list load that day; the poll ends as soon as any row exists,
            // and a blank-state row counts as one.
            list.Date = DateTime.Today.AddDays(-daysAgo);
            await Poll.Until(() => list.ListItems.Any());
        }

        /// <summary>
        /// Picks a project and, if a task ID is given, a task for any add/edit view model, which
        /// includes the stop-watch tab's. It remembers the page that started the pick and waits to
        /// be back on it after each tap, so the next step starts from that page again. Rows come in
        /// groups, so SelectMany flattens them; project rows are matched on Item.ID, task rows on
        /// their own ID. With a null taskID the task step is skipped and only the project is set.
        /// </summary>
        private static async Task PickProjectAndTaskAsync(AppHarness app, AddEditTimeEntryPageViewModelBase entry, int projectID, int? taskID)
        {
            var entryPage = app.CurrentPage;
            var projectPage = await Pushed<ProjectListPage>(app, () => entry.SelectProjectCommand.Execute(null));
            var projects = (ProjectListPageViewModel)projectPage.BindingContext;
            await Poll.Until(() => projects.ListItems.Any());
            Tap(projectPage, projects.ListItems.SelectMany(g => g).Single(p => p.Item.ID == projectID));
            await Poll.Until(() => app.CurrentPage == entryPage);
            if (taskID != null)
            {
                var taskPage = await Pushed<TaskListPage>(app, () => entry.SelectTaskCommand.Execute(null));
                var tasks = (TaskListPageViewModel)taskPage.BindingContext;
                await Poll.Until(() => tasks.ListItems.Any());
                Tap(taskPage, tasks.ListItems.SelectMany(g => g).Single(t => t.ID == taskID));
                await Poll.Until(() => app.CurrentPage == entryPage);
            }
        }

        /// <summary>
        /// Opens the add page from the list and picks project 30 and task 21 by default; tests pass
        /// other IDs, or a null task to leave the task unset.
        /// </summary>
        private static async Task<AddTimeEntryPageViewModel> OpenAddPageAsync(AppHarness app, TimeEntriesPageViewModel list, int projectID = 30, int? taskID = 21)
        {
            var add = (AddTimeEntryPageViewModel)(await Pushed<AddOrEditTimeEntryPage>(app, () => list.AddCommand.Execute(null))).BindingContext;
            await PickProjectAndTaskAsync(app, add, projectID, taskID);
            return add;
        }

        // adds bernd to the team on the user list page (the team picker)
        private static async Task AddBerndToTheTeamAsync(AppHarness app, AddTimeEntryPageViewModel add)
        {
            var userPage = await Pushed<UserListPage>(app, () => add.SelectTeamCommand.Execute(null));
            var users = (UserListPageViewModel)userPage.BindingContext;
            await Poll.Until(() => users.ListItems.Any());
            // User 3 is tapped. The poll for two selected users holds after this one tap because
            // the logged-in user is already in the selection.
            Tap(userPage, users.ListItems.SelectMany(g => g).Single(u => u.Item.ID == 3));
            await Poll.Until(() => users.SelectedUsers.Count == 2);
            // Confirm hands the selection back to the add page; the poll waits until that page is
            // current again.
            users.ConfirmCommand.Execute(null);
            await Poll.Until(() => app.CurrentPage is AddOrEditTimeEntryPage);
        }

        /// <summary>
        /// Executes the save command and waits for a list page shown after it. Tests that expect a
        /// validation error call SaveCommand directly instead, since no list page follows a refused
        /// save.
        /// </summary>
        private static async Task SaveAndReturnToListAsync(AppHarness app, System.Windows.Input.ICommand save)
        {
            var count = app.PagesShown.Count;
            save.Execute(null);
            await Poll.Until(() => app.PagesShown.Skip(count).OfType<TimeEntriesPage>().Any());
        }

        /// <summary>
        /// Reads the page's private DatePicker field by reflection; the calendar test uses it to
        /// see whether the picker took focus.
        /// </summary>
        private static DatePicker DatePickerOf(TimeEntriesPage page) =>
            (DatePicker)typeof(TimeEntriesPage).GetField("DatePicker", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);

        // List the time entries of a day (and move between days)
        [Fact]
        public async Task The_list_shows_a_days_entries_and_swiping_moves_between_days()
        {
            var (app, list, page) = await LogInAsync();
            await using (app)
            {
                // A fresh login shows today, which has no entries for the default user, so the
                // only row is the blank state.
                Assert.Equal(DateTime.Today, list.Date);
                Assert.IsType<BlankStateTimeEntryViewModel>(list.ListItems.Single());
                Assert.False(list.FilterGridVisible); // single user: no own/everybody filter

                // Each right swipe moves one day back, and polling after each keeps the days in
                // step. After the third swipe the list shows three days ago, the day of the seeded
                // 08:00–12:00 entry 40.
                for (var day = 1; day <= 3; day++)
                {
                    page.onRightSwipe(null);
                    await Poll.Until(() => list.Date == DateTime.Today.AddDays(-day));
                }

                var row = list.ListItems.OfType<TimeEntryViewModel>().Single();
                Assert.Equal(40, row.ID);
                Assert.Equal("Umspannwerk Ost", row.MainText);
                Assert.Equal("Planung", row.BottomText);
                // 08:00 to 12:00 gives four hours.
                Assert.Equal(new TimeSpan(4, 0, 0), row.Duration);
                Assert.True(list.TotalDurationVisible);

                // A left swipe moves one day forward, from three days ago to two.
                page.onLeftSwipe(null);
                await Poll.Until(() => list.Date == DateTime.Today.AddDays(-2));
                Assert.IsType<BlankStateTimeEntryViewModel>(list.ListItems.Single()); // bernd's entry 41 is not downloaded for a single user
            }
        }

        // Pick a day (calendar / date picker)
        [Fact]
        public async Task The_calendar_button_opens_the_date_picker_and_the_picked_day_is_shown()
        {
            var (app, list, page) = await LogInAsync();
            await using (app)
            {
                // The command focuses the date picker; the poll reads that focus through the
                // private field.
                list.ShowCalendarCommand.Execute(null);
                await Poll.Until(() => DatePickerOf(page).IsFocused);

                // Setting the picker's bound date moves the list to three days ago, and the next
                // line checks the row without polling.
                list.DatePropertyForDatePicker = DateTime.Today.AddDays(-3);

                Assert.Equal(40, list.ListItems.OfType<TimeEntryViewModel>().Single().ID);
            }
        }

        [Fact]
        public async Task A_day_before_the_cached_history_shows_the_too_far_in_the_past_text()
        {
            var (app, list, _) = await LogInAsync();
            await using (app)
            {
                // A day one year back lies before the earliest day with cached time entries, so
                // the list shows only a blank state.
                list.DatePropertyForDatePicker = DateTime.Today.AddYears(-1);

                // The expected text is built from the same account setting the app reads, so the
                // test holds whatever day that setting names.
                var earliest = AppHarness.Get<CommonAppBaseNetStandard.BusinessLayer.IAccountSettingsService<AccountSetting>>().Load().EarliestDayWithCachedTimeEntries;
                var blank = (BlankStateTimeEntryViewModel)list.ListItems.Single();
                Assert.Equal(string.Format(PortableResources.This_app_cannot_display__create_or_edit_time_entries_for_this_day_since_it_is_too_far_in_the_past__The_earliest_day_currently_allowed_is__0_D_, earliest), blank.GlobalErrorText);
            }
        }

        [Fact]
        public async Task On_Android_the_third_one_day_jump_in_the_date_picker_suggests_swiping()
        {
            var (app, list, _) = await LogInAsync();
            await using (app)
            {
                // Each assignment below jumps one day back from the current date. After two such
                // jumps the swipe hint must not be in the output yet.
                var hint = PortableResources.Sie_moechten_den_naechsten_oder_den_vorherigen_Tag_anzeigen__Wischen_Sie_einfach_mit_dem_Finger_nach_links_oder_rechts_ueber_die_Zeiteintragsliste_;
                list.DatePropertyForDatePicker = list.Date.AddDays(-1);
                list.DatePropertyForDatePicker = list.Date.AddDays(-1);
                Assert.DoesNotContain(hint, app.Output);

                list.DatePropertyForDatePicker = list.Date.AddDays(-1);
                list.DatePropertyForDatePicker = list.Date.AddDays(-1);

                // After four jumps the hint must appear exactly once: Split yields one more piece
                // than there are matches, so Skip(1) leaves one piece per occurrence.
                Assert.Single(app.Output.Split(hint).Skip(1));
                // Four one-day jumps end on four days ago.
                Assert.Equal(DateTime.Today.AddDays(-4), list.Date);
            }
        }

        // Show own vs. everybody's time entries (filter)
        [Fact]
        public async Task The_filter_switches_between_everybodys_and_own_entries()
        {
            // With team functions answered yes at onboarding, the filter grid shows and the list
            // starts on the user's own entries.
            var (app, list, _) = await LogInAsync(teamFunctions: true);
            await using (app)
            {
                Assert.True(list.FilterGridVisible);
                // Two days ago holds only another user's entry 41, so the own-entries view is
                // blank with the no-entries text.
                await ShowDay(list, 2);
                Assert.True(list.TimeEntriesAreFiltered); // own entries first
                Assert.Equal(PortableResources.You_have_no_time_entries_for_this_day, ((BlankStateTimeEntryViewModel)list.ListItems.Single()).GlobalErrorText);
                Assert.StartsWith(PortableResources.Eigene_Zeiteintraege, list.TimeEntriesFilterText);

                // Toggling switches to everybody's entries, and entry 41 appears with its user's
                // full name as top text.
                list.ToggleFilterCommand.Execute(null);

                Assert.False(list.TimeEntriesAreFiltered);
                var row = list.ListItems.OfType<TimeEntryViewModel>().Single();
                Assert.Equal((41, "Bernd Bauer"), (row.ID, row.TopText));
                Assert.StartsWith(PortableResources.Zeiteintraege_aller_Mitarbeiter, list.TimeEntriesFilterText);
            }
        }

        // View the details of a time entry
        [Fact]
        public async Task Tapping_an_entry_shows_its_details_with_edit_and_delete()
        {
            var (app, list, page) = await LogInAsync();
            await using (app)
            {
                await ShowDay(list, 3);

                // The details are opened from the tabbed page, which is the list page's Parent.
                var details = await UserSteps.OpenDetailsAsync(app, (Page)page.Parent, 40);

                Assert.Equal("Stadtwerke Nord / Umspannwerk Ost", details.ProjectDescription);
                Assert.Equal("Planung", details.TaskDescription);
                Assert.Equal("Begehung", details.Comment);
                // An entry with no booking deadline in the way offers edit, delete, insert break
                // and copy, and shows no not-writeable explanation.
                Assert.True(details.EditButtonVisible);
                Assert.True(details.DeleteButtonIsVisible);
                Assert.True(details.InsertBreakIsVisible);
                Assert.True(details.CopyButtonVisible);
                Assert.False(details.TimeEntryNotWriteableExplanationIsVisible);
            }
        }

        [Fact]
        public async Task An_entry_before_the_booking_deadline_shows_why_and_cannot_be_edited()
        {
            // The store change gives user 2, the default login, a fixed booking deadline of today,
            // so entry 40 from three days ago lies before it.
            var (app, list, page) = await LogInAsync(server: store =>
            {
                var anna = store.Users.Single(u => u.ID == 2).Settings;
                anna.BookingDeadlineType = (int)BookingDeadlinePolicies.FixedBookingDeadline;
                anna.CurrentBookingDeadline = DateTime.Today;
            });
            await using (app)
            {
                await ShowDay(list, 3);
                var details = await UserSteps.OpenDetailsAsync(app, (Page)page.Parent, 40);
                // The expected explanation is formatted with the deadline date, today.
                var explanation = string.Format(PortableResources.This_time_entry_is_earlier_than_the_booking_deadline_and_can_only_be_deleted_by_administrator_by_using_the_EvroTro_website_, DateTime.Today);
                Assert.True(details.TimeEntryNotWriteableExplanationIsVisible);
                Assert.Equal(explanation, details.TimeEntryNotWriteableExplanation);
                Assert.False(details.EditButtonVisible);
                Assert.False(details.DeleteButtonIsVisible);

                // The edit command can still be executed through the view model; it prints the
                // explanation and pushes no page, as the unchanged page count shows.
                var pages = app.PagesShown.Count;
                details.EditCommand.Execute(null);
                await Poll.ForOutput(app, explanation);
                Assert.Equal(pages, app.PagesShown.Count);
            }
        }

        // Add a time entry (from–to, duration, or stop-watch type)
        [Fact]
        public async Task An_added_from_to_entry_lands_in_the_database_and_after_the_sync_on_the_server()
        {
            var (app, list, _) = await LogInAsync();
            await using (app)
            {
                // The list shows yesterday, the day the new entry is set on below.
                await ShowDay(list, 1);
                var add = await OpenAddPageAsync(app, list);
                // Project 30 and task 21 come from OpenAddPageAsync's defaults.
                Assert.Equal("Stadtwerke Nord / Umspannwerk Ost", add.ProjectDescription);
                Assert.Equal("Montage", add.TaskDescription);
                // Type index 0 is the from–to type; 07:00 to 08:30 gives a duration string of
                // 1:30.
                add.SelectedTimeEntryTypeIndex = 0;
                var yesterday = DateTime.Today.AddDays(-1);
                add.CompositeStartDateTime = yesterday.AddHours(7);
                add.CompositeEndDateTime = yesterday.AddHours(8.5);
                Assert.Equal("1:30", add.DurationString);

                await SaveAndReturnToListAsync(app, add.SaveCommand);

                // The new entry is the only one with task 21, since the seeded entry 40 has task
                // 20; user 2 is the logged-in user.
                var local = LocalEntries().Single(t => t.TaskID == 21);
                Assert.Equal((30, 2, TimeEntryType.StartEnd, yesterday.AddHours(7), (DateTime?)yesterday.AddHours(8.5)), (local.ProjectID, local.UserID, local.Type, local.StartTime, local.EndTime));
                // The upload runs in the background; ClientSideID links the local entry to the
                // server row before the local entry has the server's ID.
                await Poll.Until(() => app.Server.Store.TimeEntries.Any(t => t.ClientSideID == local.ClientSideID));
                var onServer = app.Server.Store.TimeEntries.Single(t => t.ClientSideID == local.ClientSideID);
                Assert.Equal((30, 21, 2, yesterday.AddHours(7), (DateTime?)yesterday.AddHours(8.5)), (onServer.ProjectID, onServer.TaskID.Value, onServer.UserID, onServer.StartTime, onServer.EndTime));
                // After the upload the local entry takes the server's ID; the list may hold either
                // ID depending on when its rows were built, so both are accepted.
                await Poll.Until(() => LocalEntries().Single(t => t.ClientSideID == local.ClientSideID).ID == onServer.ID);
                Assert.Contains(list.ListItems, r => r.ID == local.ID || r.ID == onServer.ID);
            }
        }

        [Fact]
        public async Task An_added_duration_entry_starts_at_midnight_and_a_stop_watch_entry_keeps_running()
        {
            var (app, list, _) = await LogInAsync();
            await using (app)
            {
                await ShowDay(list, 1);
                var add = await OpenAddPageAsync(app, list);
                add.SelectedTimeEntryTypeIndex = 1; // Dauer
                // A duration entry keeps only its length: it starts at midnight of the shown day,
                // yesterday, and ends 2:30 later, as asserted below.
                add.ComputedDuration = new TimeSpan(2, 30, 0);
                await SaveAndReturnToListAsync(app, add.SaveCommand);
                await Poll.Until(() => LocalEntries().Single(t => t.TaskID == 21).ID > 0); // before plus is tapped again, the upload that follows the save renumbers the entry

                var duration = LocalEntries().Single(t => t.TaskID == 21);
                Assert.Equal((TimeEntryType.Duration, DateTime.Today.AddDays(-1), (DateTime?)DateTime.Today.AddDays(-1).AddHours(2.5)), (duration.Type, duration.StartTime, duration.EndTime));

                // Today is shown for the stop-watch entry, and project 31 with task 22 keeps it
                // apart from the task-21 duration entry in the lookups below.
                list.Date = DateTime.Today;
                add = await OpenAddPageAsync(app, list, 31, 22);
                add.SelectedTimeEntryTypeIndex = 2; // Stoppuhr
                await SaveAndReturnToListAsync(app, add.SaveCommand);

                var stopWatch = LocalEntries().Single(t => t.TaskID == 22);
                Assert.Equal(TimeEntryType.StopWatch, stopWatch.Type);
                Assert.Null(stopWatch.EndTime);
                // A stop watch starts now and has no end; Duration() makes the one-minute check
                // hold whichever side of now the start falls.
                Assert.True((DateTime.Now - stopWatch.StartTime).Duration() < TimeSpan.FromMinutes(1));
                // The type chosen last is remembered in the account settings.
                Assert.Equal(TimeEntryType.StopWatch, AppHarness.Get<CommonAppBaseNetStandard.BusinessLayer.IAccountSettingsService<AccountSetting>>().Load().LastTimeEntryType);
            }
        }

        [Fact]
        public async Task Saving_without_a_task_shows_the_validation_error_and_stays_on_the_page()
        {
            var (app, list, _) = await LogInAsync();
            await using (app)
            {
                // A null task skips the task pick, so only project 30 is set when saving.
                var add = await OpenAddPageAsync(app, list, taskID: null);

                // Executed directly instead of through SaveAndReturnToListAsync, since a refused
                // save shows no list page.
                add.SaveCommand.Execute(null);

                await Poll.ForOutput(app, Time.Bitte_waehlen_Sie_eine_Taetigkeit);
                Assert.IsType<AddOrEditTimeEntryPage>(app.CurrentPage);
                // Nothing was added: only the seeded entry 40 is stored locally.
                Assert.Equal(new[] { 40 }, LocalEntries().Select(t => t.ID));
            }
        }

        // Edit a time entry
        [Fact]
        public async Task An_edited_entry_is_saved_and_uploaded()
        {
            var (app, list, page) = await LogInAsync();
            await using (app)
            {
                await ShowDay(list, 3);
                var details = await UserSteps.OpenDetailsAsync(app, (Page)page.Parent, 40);
                // Edit from the details pushes the add/edit page with an edit view model loaded
                // from entry 40, starting at 08:00 three days ago.
                var edit = (EditTimeEntryPageViewModel)(await Pushed<AddOrEditTimeEntryPage>(app, () => details.EditCommand.Execute(null))).BindingContext;
                Assert.Equal(DateTime.Today.AddDays(-3).AddHours(8), edit.CompositeStartDateTime);

                // The end moves from 12:00 to 13:00.
                edit.CompositeEndDateTime = DateTime.Today.AddDays(-3).AddHours(13);
                await SaveAndReturnToListAsync(app, edit.SaveCommand);

                Assert.Equal(DateTime.Today.AddDays(-3).AddHours(13), LocalEntries().Single(t => t.ID == 40).EndTime);
                // The server row keeps ID 40, so the poll finds it by that ID and waits for the
                // upload to change its end.
                await Poll.Until(() => app.Server.Store.TimeEntries.Single(t => t.ID == 40).EndTime == DateTime.Today.AddDays(-3).AddHours(13));
            }
        }

        // Delete a time entry
        [Fact]
        public async Task Delete_asks_first_and_removes_the_entry_here_and_on_the_server()
        {
            var (app, list, page) = await LogInAsync();
            await using (app)
            {
                await ShowDay(list, 3);
                var details = await UserSteps.OpenDetailsAsync(app, (Page)page.Parent, 40);
                var question = PortableResources.Do_you_really_want_to_delete_this_time_entry_;

                // Cancel is queued before the command so the confirmation dialog gets it.
                app.Answer(PortableResources.Cancel);
                details.DeleteCommand.Execute(null);
                await Poll.ForOutput(app, question);
                // That nothing happened after Cancel cannot be polled for, so the test waits
                // briefly to give any deletion time to take effect before checking the entry is
                // not marked Deleted.
                await Task.Delay(300);
                Assert.False(LocalEntries().Single(t => t.ID == 40).Deleted);

                // Proceed confirms this time; a confirmed delete returns to the list page, which
                // Pushed waits for.
                app.Answer(PortableResources.Proceed);
                await Pushed<TimeEntriesPage>(app, () => details.DeleteCommand.Execute(null));

                await Poll.ForOutput(app, PortableResources.The_time_entry_has_been_deleted_);
                // The day is blank locally at once; removal from the server store and from the
                // local repository follows the sync, so both are polled.
                Assert.IsType<BlankStateTimeEntryViewModel>(list.ListItems.Single());
                await Poll.Until(() => app.Server.Store.TimeEntries.All(t => t.ID != 40));
                await Poll.Until(() => LocalEntries().All(t => t.ID != 40));
            }
        }

        // Insert a break
        [Fact]
        public async Task Inserting_a_break_splits_the_entry_in_two()
        {
            var (app, list, page) = await LogInAsync();
            await using (app)
            {
                await ShowDay(list, 3);
                var details = await UserSteps.OpenDetailsAsync(app, (Page)page.Parent, 40);
                var breakPage = (InsertBreakViewModel)(await Pushed<InsertBreakPage>(app, () => details.InsertBreakCommand.Execute(null))).BindingContext;
                // The suggested break is one hour around the entry's midpoint: 08:00–12:00 has its
                // middle at 10:00, giving 09:30–10:30.
                var day = DateTime.Today.AddDays(-3);
                Assert.Equal((day.AddHours(9.5), day.AddHours(10.5)), (breakPage.StartDateTime, breakPage.EndDateTime)); // the middle hour

                await SaveAndReturnToListAsync(app, breakPage.SaveCommand);

                // The entry becomes two entries around the break, 08:00–09:30 and 10:30–12:00,
                // both keeping project 30 and task 20.
                var entries = LocalEntries().Where(t => t.StartTime.Date == day).OrderBy(t => t.StartTime).Select(t => (t.StartTime, t.EndTime, t.ProjectID, t.TaskID)).ToArray();
                Assert.Equal(new[] { (day.AddHours(8), (DateTime?)day.AddHours(9.5), 30, 20), (day.AddHours(10.5), (DateTime?)day.AddHours(12), 30, 20) }, entries);
                // The break's start is kept in the account settings as LastBreakStartTime.
                Assert.Equal(day.AddHours(9.5), AppHarness.Get<CommonAppBaseNetStandard.BusinessLayer.IAccountSettingsService<AccountSetting>>().Load().LastBreakStartTime);
            }
        }

        [Fact]
        public async Task A_break_can_be_applied_to_the_same_entries_of_the_whole_team()
        {
            var (app, list, page) = await LogInAsync(teamFunctions: true);
            await using (app)
            {
                await ShowDay(list, 1);
                // The add page, with user 3 joined to the team, saves one 06:00–10:00 entry
                // yesterday for user 2 and one for user 3.
                var add = await OpenAddPageAsync(app, list);
                await AddBerndToTheTeamAsync(app, add);
                add.SelectedTimeEntryTypeIndex = 0;
                var day = DateTime.Today.AddDays(-1);
                add.CompositeStartDateTime = day.AddHours(6);
                add.CompositeEndDateTime = day.AddHours(10);
                await SaveAndReturnToListAsync(app, add.SaveCommand);
                // Both copies must carry a positive ID, the server's, before the break is
                // inserted.
                await Poll.Until(() => LocalEntries().Count(t => t.TaskID == 21 && t.StartTime == day.AddHours(6) && t.ID > 0) == 2); // uploaded
                // Date is first moved to the day before so that setting it back is a change and
                // the list is built again.
                list.Date = day.AddDays(-1);
                list.Date = day; // the list again, with the IDs the server gave
                // User 2's copy is looked up in the repository to get the ID it has after the
                // upload.
                var annas = LocalEntries().Single(t => t.TaskID == 21 && t.UserID == 2 && t.StartTime == day.AddHours(6)).ID;
                var details = await UserSteps.OpenDetailsAsync(app, (Page)page.Parent, annas);
                // For 06:00–10:00 the suggested middle hour is 07:30–08:30.
                var breakPage = (InsertBreakViewModel)(await Pushed<InsertBreakPage>(app, () => details.InsertBreakCommand.Execute(null))).BindingContext;

                // Yes is queued for the question whether to apply the break to all matching
                // entries.
                app.Answer(PortableResources.Yes);
                await SaveAndReturnToListAsync(app, breakPage.SaveCommand);

                // The question names two matching entries, one per team member.
                Assert.Contains(string.Format(PortableResources.There_are__0__time_entries_with_the_same_project__task__start_time_and_end_time__Would_you_like_to_apply_this_break_to_all_of_these_time_entries_, 2), app.Output);
                foreach (var user in new[] { 2, 3 })
                {
                    var parts = LocalEntries().Where(t => t.UserID == user && t.TaskID == 21 && t.StartTime.Date == day).OrderBy(t => t.StartTime).Select(t => (t.StartTime, t.EndTime)).ToArray();
                    // Each user's entry is split the same way, into 06:00–07:30 and 08:30–10:00.
                    Assert.Equal(new[] { (day.AddHours(6), (DateTime?)day.AddHours(7.5)), (day.AddHours(8.5), (DateTime?)day.AddHours(10)) }, parts);
                }
            }
        }

        [Fact]
        public async Task A_break_ending_before_it_starts_is_refused()
        {
            var (app, list, page) = await LogInAsync();
            await using (app)
            {
                await ShowDay(list, 3);
                var details = await UserSteps.OpenDetailsAsync(app, (Page)page.Parent, 40);
                var breakPage = (InsertBreakViewModel)(await Pushed<InsertBreakPage>(app, () => details.InsertBreakCommand.Execute(null))).BindingContext;
                // The suggested break starts at 09:30, so an end at 09:00 lies before the start.
                breakPage.EndTime = new TimeSpan(9, 0, 0);

                breakPage.SaveCommand.Execute(null);

                // The error is shown, the break page stays current, and only entry 40 exists
                // locally.
                await Poll.ForOutput(app, Time.Der_Pausenbeginn_muss_vor_dem_Pausenende_liegen_);
                Assert.IsType<InsertBreakPage>(app.CurrentPage);
                Assert.Single(LocalEntries());
            }
        }

        // Copy a time entry as a new running stop watch
        [Fact]
        public async Task Copy_as_timer_starts_a_stop_watch_with_the_same_project_and_task()
        {
            var (app, list, page) = await LogInAsync();
            await using (app)
            {
                await ShowDay(list, 3);
                var details = await UserSteps.OpenDetailsAsync(app, (Page)page.Parent, 40);

                // Copying creates a running stop watch and returns to the list page, which Pushed
                // waits for.
                await Pushed<TimeEntriesPage>(app, () => details.CopyCommand.Execute(null));

                var timer = LocalEntries().Single(t => t.Type == TimeEntryType.StopWatch);
                // The timer takes project 30 and task 20 from entry 40, belongs to user 2 and has
                // no end.
                Assert.Equal((2, 30, 20, (DateTime?)null), (timer.UserID, timer.ProjectID, timer.TaskID, timer.EndTime));
                Assert.True((DateTime.Now - timer.StartTime).Duration() < TimeSpan.FromMinutes(1));
                // The server row is matched by ClientSideID, with TypeID 0 and no end time.
                await Poll.Until(() => app.Server.Store.TimeEntries.Any(t => t.ClientSideID == timer.ClientSideID && t.TypeID == 0 && t.EndTime == null));
            }
        }

        [Fact]
        public async Task A_second_timer_halts_the_running_one()
        {
            var (app, list, page) = await LogInAsync();
            await using (app)
            {
                await ShowDay(list, 3);
                var details = await UserSteps.OpenDetailsAsync(app, (Page)page.Parent, 40);
                await Pushed<TimeEntriesPage>(app, () => details.CopyCommand.Execute(null));
                // The first timer's ClientSideID is kept to find it again after the second copy.
                var first = LocalEntries().Single(t => t.Type == TimeEntryType.StopWatch).ClientSideID;

                // The details are opened again, since copying left the details page.
                details = await UserSteps.OpenDetailsAsync(app, (Page)page.Parent, 40);
                await Pushed<TimeEntriesPage>(app, () => details.CopyCommand.Execute(null));

                // The second copy halted the first timer: the same entry is now a from–to entry
                // with an end time, and exactly one stop watch remains.
                var halted = LocalEntries().Single(t => t.ClientSideID == first);
                Assert.Equal(TimeEntryType.StartEnd, halted.Type);
                Assert.NotNull(halted.EndTime);
                Assert.Single(LocalEntries(), t => t.Type == TimeEntryType.StopWatch);
            }
        }

        /// <summary>
        /// Switches the tabbed page to its stop-watch tab, waits until that tab is the current
        /// page, then picks project 31 and task 21 on its view model.
        /// </summary>
        private static async Task<StopWatchPageViewModel> OpenStopWatchTabWithProjectAndTaskAsync(AppHarness app, TimeEntriesPage listPage)
        {
            var tabs = (TabbedPage)listPage.Parent;
            var stopWatchPage = tabs.Children.OfType<StopWatchPage>().Single();
            tabs.CurrentPage = stopWatchPage;
            await Poll.Until(() => app.CurrentPage == stopWatchPage);
            var stopWatch = (StopWatchPageViewModel)stopWatchPage.BindingContext;
            await PickProjectAndTaskAsync(app, stopWatch, 31, 21);
            return stopWatch;
        }

        // Start / stop the stop watch – offline mode (anna: UseOfflineStopWatch)
        [Fact]
        public async Task The_offline_stop_watch_starts_and_stops_in_the_database()
        {
            var (app, _, page) = await LogInAsync();
            await using (app)
            {
                var stopWatch = await OpenStopWatchTabWithProjectAndTaskAsync(app, page);
                Assert.False(stopWatch.StopWatchIsRunning);
                // Before starting, the save button offers to start the stop watch; while it runs,
                // the button offers to halt it.
                Assert.Equal(Time.Stoppuhr_starten, stopWatch.SaveButtonText);

                // The same SaveCommand starts the stop watch here and halts it further down.
                stopWatch.SaveCommand.Execute(null);
                await Poll.Until(() => stopWatch.StopWatchIsRunning);

                var running = LocalEntries().Single(t => t.Type == TimeEntryType.StopWatch);
                Assert.Equal((2, 31, 21, (DateTime?)null), (running.UserID, running.ProjectID, running.TaskID, running.EndTime));
                Assert.Equal(Time.Stoppuhr_anhalten, stopWatch.SaveButtonText);

                stopWatch.SaveCommand.Execute(null);
                await Poll.Until(() => !stopWatch.StopWatchIsRunning);

                // Halting turns the same entry, found by its ClientSideID, into a from–to entry.
                var stopped = LocalEntries().Single(t => t.ClientSideID == running.ClientSideID);
                Assert.Equal(TimeEntryType.StartEnd, stopped.Type);
                Assert.Equal(stopped.StartTime, stopped.EndTime); // stopped within the same minute: rounded to 0 minutes
                Assert.Equal(0, stopped.StartTime.Second);
            }
        }

        [Fact]
        public async Task A_running_stop_watch_is_deleted_from_the_stop_watch_tabs_toolbar()
        {
            var (app, _, page) = await LogInAsync();
            await using (app)
            {
                var stopWatch = await OpenStopWatchTabWithProjectAndTaskAsync(app, page);
                stopWatch.SaveCommand.Execute(null);
                await Poll.Until(() => stopWatch.StopWatchIsRunning);
                var stopWatchPage = (StopWatchPage)app.CurrentPage;
                // Single fails unless the toolbar holds exactly one item while the stop watch
                // runs.
                var delete = stopWatchPage.ToolbarItems.Single(); // shown while the stop watch runs

                // Proceed is queued for the delete confirmation.
                app.Answer(PortableResources.Proceed);
                delete.Activate();

                await Poll.Until(() => !stopWatch.StopWatchIsRunning);
                // The running entry is gone and the toolbar is empty again.
                Assert.DoesNotContain(LocalEntries(), t => t.Type == TimeEntryType.StopWatch);
                Assert.Empty(stopWatchPage.ToolbarItems);
            }
        }

        [Fact]
        public async Task Stopping_one_of_several_running_timers_asks_whether_to_stop_all()
        {
            var (app, list, page) = await LogInAsync(teamFunctions: true);
            await using (app)
            {
                var add = await OpenAddPageAsync(app, list);
                await AddBerndToTheTeamAsync(app, add);
                // Type index 2 makes the team entry a stop watch, so one running timer is saved
                // for each of users 2 and 3.
                add.SelectedTimeEntryTypeIndex = 2;
                await SaveAndReturnToListAsync(app, add.SaveCommand);
                Assert.Equal(new[] { 2, 3 }, LocalEntries().Where(t => t.Type == TimeEntryType.StopWatch).Select(t => t.UserID).OrderBy(i => i));

                var details = await UserSteps.OpenDetailsAsync(app, (Page)page.Parent, LocalEntries().Single(t => t.Type == TimeEntryType.StopWatch && t.UserID == 2).ID);
                // The poll is needed before stopping, so the details page has the entry loaded
                // when StopCommand runs.
                await Poll.Until(() => details.StopWatchRunning); // the details page loads the entry in the background
                // The queued answer picks stopping all timers for the question the stop command
                // asks.
                app.Answer(PortableResources.Stop_all_timers);
                await Pushed<TimeEntriesPage>(app, () => details.StopCommand.Execute(null));

                Assert.Contains(PortableResources.Would_you_like_to_halt_just_this_timer_or_all_currently_stopwatch_timers_in_this_app_, app.Output);
                // Both users' stop watches were halted, not only the one whose details were open.
                Assert.DoesNotContain(LocalEntries(), t => t.Type == TimeEntryType.StopWatch);
            }
        }

        // Online stop watch: the server gives bernd UseOfflineStopWatch=false, but the standard app's own stop-watch paths
        // need the offline stop watch (its parameters say OnlySupportOfflineStopWatch), so he gets that one
        [Fact]
        public async Task A_user_the_server_gives_the_online_stop_watch_copies_an_entry_as_stop_watch_into_the_offline_one()
        {
            // Logs in as the second seeded user, user 3; the seed's entry 42 is from yesterday.
            var (app, list, page) = await LogInAsync("bernd@musterbau.example", "bernd-pass");
            await using (app)
            {
                await ShowDay(list, 1);
                var details = await UserSteps.OpenDetailsAsync(app, (Page)page.Parent, 42);

                await Pushed<TimeEntriesPage>(app, () => details.CopyCommand.Execute(null));

                var timer = LocalEntries().Single(t => t.Type == TimeEntryType.StopWatch);
                // The timer takes project 31 and task 22 from entry 42 and belongs to user 3.
                Assert.Equal((3, 31, 22, (DateTime?)null), (timer.UserID, timer.ProjectID, timer.TaskID, timer.EndTime));
                await Poll.Until(() => app.Server.Store.TimeEntries.Any(t => t.ClientSideID == timer.ClientSideID && t.TypeID == 0 && t.EndTime == null), "the stop watch uploaded");
            }
        }

        // Choose project, task and team (users) for a time entry
        [Fact]
        public async Task An_entry_for_the_chosen_team_is_saved_once_per_user_and_the_list_shows_everybody()
        {
            var (app, list, _) = await LogInAsync(teamFunctions: true);
            await using (app)
            {
                // Team functions start on own entries only.
                Assert.True(list.TimeEntriesAreFiltered);
                var add = await OpenAddPageAsync(app, list);
                await AddBerndToTheTeamAsync(app, add);
                // The users description lists both team members after the pick.
                Assert.Equal("A. Admin, B. Bauer", add.UsersDescription);
                // Type index 1, duration, so no times need to be set.
                add.SelectedTimeEntryTypeIndex = 1;

                await SaveAndReturnToListAsync(app, add.SaveCommand);

                // One duration entry is saved for each team member, users 2 and 3.
                Assert.Equal(new[] { 2, 3 }, LocalEntries().Where(t => t.Type == TimeEntryType.Duration).Select(t => t.UserID).OrderBy(i => i));
                Assert.False(list.TimeEntriesAreFiltered); // switched to everybody's entries to show the colleague's one
                // Both users' entries are on today's list once the filter is off.
                Assert.Equal(2, list.ListItems.OfType<TimeEntryViewModel>().Count());
            }
        }

        [Fact]
        public async Task A_project_search_without_match_says_so()
        {
            var (app, list, _) = await LogInAsync();
            await using (app)
            {
                // The add page is opened without OpenAddPageAsync, since the project list is
                // searched here instead of picked from.
                var add = (AddTimeEntryPageViewModel)(await Pushed<AddOrEditTimeEntryPage>(app, () => list.AddCommand.Execute(null))).BindingContext;
                var projects = (ProjectListPageViewModel)(await Pushed<ProjectListPage>(app, () => add.SelectProjectCommand.Execute(null))).BindingContext;
                await Poll.Until(() => projects.ListItems.Any());

                // A search text that no project or client matches empties the list and puts the
                // text into the empty-list label.
                projects.SearchString = "zzz";

                await Poll.Until(() => !projects.ListItems.Any());
                Assert.Equal(string.Format(PortableResources.No_projects_or_clients_are_matching___0__, "zzz"), projects.EmptyListLabelText);
            }
        }

        // Edit the comment of a time entry
        [Fact]
        public async Task The_comment_page_sets_the_comment_that_is_saved_with_the_entry()
        {
            var (app, list, _) = await LogInAsync();
            await using (app)
            {
                var add = await OpenAddPageAsync(app, list);
                add.SelectedTimeEntryTypeIndex = 1;
                // The comment page is pushed from the add page; saving it returns there and sets
                // the text on the entry's view model.
                var comment = (EditCommentPageViewModel)(await Pushed<EditCommentPage>(app, () => add.EditCommentCommand.Execute(null))).BindingContext;
                comment.Comment = "Kabel verlegt";
                comment.SaveCommand.Execute(null);
                await Poll.Until(() => app.CurrentPage is AddOrEditTimeEntryPage);
                Assert.Equal("Kabel verlegt", add.Comment);

                await SaveAndReturnToListAsync(app, add.SaveCommand);

                // The comment is stored with the saved entry.
                Assert.Equal("Kabel verlegt", LocalEntries().Single(t => t.TaskID == 21).Comment);
            }
        }

        [Fact]
        public async Task A_comment_with_angle_brackets_is_refused_when_saving()
        {
            var (app, list, _) = await LogInAsync();
            await using (app)
            {
                var add = await OpenAddPageAsync(app, list);
                add.SelectedTimeEntryTypeIndex = 1;
                var comment = (EditCommentPageViewModel)(await Pushed<EditCommentPage>(app, () => add.EditCommentCommand.Execute(null))).BindingContext;
                // The comment page accepts angle brackets and returns to the add page; the refusal
                // comes when the entry itself is saved.
                comment.Comment = "<b>fertig</b>";
                comment.SaveCommand.Execute(null);
                await Poll.Until(() => app.CurrentPage is AddOrEditTimeEntryPage);

                add.SaveCommand.Execute(null);

                await Poll.ForOutput(app, Time.Der_Kommentar_darf_keine_spitzen_Klammern_enthalten);
                Assert.IsType<AddOrEditTimeEntryPage>(app.CurrentPage);
                // Nothing was added: only entry 40 exists locally.
                Assert.Single(LocalEntries());
            }
        }

        // Edit custom fields (text/number, combo box); the server's CustomFieldsConfiguration defines them (the seed gives
        // anna a distance in km, a combo box and a yes/no field)
        [Fact]
        public async Task Custom_field_values_are_edited_on_their_pages_and_saved_with_the_entry()
        {
            var (app, list, _) = await LogInAsync();
            await using (app)
            {
                var add = await OpenAddPageAsync(app, list);
                add.SelectedTimeEntryTypeIndex = 1;
                // By the seeded configuration, fields 1 to 3 are set up and field 4 is not; field
                // 3 holds a yes/no value.
                Assert.True(add.Custom1IsConfigured);
                Assert.True(add.Custom2IsConfigured);
                Assert.False(add.Custom4IsConfigured);
                Assert.True(add.Custom3HasBooleanValue);
                var pages = app.PagesShown.Count;
                add.Custom3EditCustomFieldCommand.Execute(null); // a yes/no field has no page: it is switched in place
                add.Custom3BooleanValue = true;
                Assert.Equal(pages, app.PagesShown.Count);

                // Field 1 opens the text-based page, labeled with its description; 12 is entered
                // and saved back to the add page.
                var number = (CommonAppBaseNetStandard.ViewModels.CustomFields.EditTextBasedCustomFieldViewModel)(await Pushed<CommonAppBaseNetStandard.Pages.CustomFields.EditTextBasedCustomFieldPage>(app, () => add.Custom1EditCustomFieldCommand.Execute(null))).BindingContext;
                Assert.Equal("Fahrstrecke in km", number.Label);
                number.Value = "12";
                number.SaveCommand.Execute(null);
                await Poll.Until(() => app.CurrentPage is AddOrEditTimeEntryPage);

                var combo = (CommonAppBaseNetStandard.ViewModels.CustomFields.EditComboBoxCustomFieldViewModel)(await Pushed<CommonAppBaseNetStandard.Pages.CustomFields.EditComboBoxCustomFieldPage>(app, () => add.Custom2EditCustomFieldCommand.Execute(null))).BindingContext;
                // Field 2 lists the combo-box options from the configuration.
                Assert.Equal(new[] { "kein", "Nacht", "Wochenende" }, combo.ListItems);
                combo.Value = "Nacht"; // choosing an option saves it
                await Poll.Until(() => app.CurrentPage is AddOrEditTimeEntryPage);
                Assert.Equal("Nacht", add.Custom2Value);

                await SaveAndReturnToListAsync(app, add.SaveCommand);

                var saved = LocalEntries().Single(t => t.TaskID == 21);
                // Custom1 is stored as text and parsed with the invariant culture so it is
                // compared as the number 12.
                Assert.Equal(12f, float.Parse(saved.Custom1, System.Globalization.CultureInfo.InvariantCulture));
                Assert.Equal("Nacht", saved.Custom2);
                // The yes/no value true is stored as "1".
                Assert.Equal("1", saved.Custom3);
                // The upload is checked through the combo-box value on the server row.
                await Poll.Until(() => app.Server.Store.TimeEntries.Any(t => t.ClientSideID == saved.ClientSideID && t.Custom2 == "Nacht"));
            }
        }

        [Fact]
        public async Task A_number_with_three_decimals_or_more_than_50_characters_is_refused_on_the_custom_field_page()
        {
            var (app, list, _) = await LogInAsync();
            await using (app)
            {
                // Here the custom field page is opened without picking a project or task first.
                var add = (AddTimeEntryPageViewModel)(await Pushed<AddOrEditTimeEntryPage>(app, () => list.AddCommand.Execute(null))).BindingContext;
                var number = (CommonAppBaseNetStandard.ViewModels.CustomFields.EditTextBasedCustomFieldViewModel)(await Pushed<CommonAppBaseNetStandard.Pages.CustomFields.EditTextBasedCustomFieldPage>(app, () => add.Custom1EditCustomFieldCommand.Execute(null))).BindingContext;
                // MaxLength + 1 digits is one character over the limit.
                number.Value = new string('1', CommonAppBaseNetStandard.Model.CustomFieldDescriptionBase.MaxLength + 1); // the field is not required

                number.SaveCommand.Execute(null);

                // The message names the field as "Fahrstrecke", not its full label, and states
                // MaxLength.
                await Poll.ForOutput(app, string.Format(PortableResources.Das_Feld__0__muss_eine_Groesse_von_maximal__1__Zeichen_haben_, "Fahrstrecke", CommonAppBaseNetStandard.Model.CustomFieldDescriptionBase.MaxLength));
                Assert.IsType<CommonAppBaseNetStandard.Pages.CustomFields.EditTextBasedCustomFieldPage>(app.CurrentPage);
                // With the comma as decimal separator this value has three decimals, one more than
                // the two allowed.
                number.Value = "12,345";

                number.SaveCommand.Execute(null);

                await Poll.ForOutput(app, string.Format(PortableResources.Das_Feld__0__darf_nur_Zahlen_mit_bis_zu_2_Nachkommastellen_enthalten_, "Fahrstrecke"));
                Assert.IsType<CommonAppBaseNetStandard.Pages.CustomFields.EditTextBasedCustomFieldPage>(app.CurrentPage);
            }
        }

        // NFC chip card: MainActivity registers DummyNfcService, which keeps no handler and never reports a card.
        // What the app does with a scanned card is AddEditTimeEntryPageViewModelBase.OnTagScanned, the handler it registers.
        [Fact]
        public async Task A_chip_card_of_no_user_is_refused_and_the_team_stays_the_same()
        {
            var (app, list, _) = await LogInAsync(teamFunctions: true);
            await using (app)
            {
                var add = (AddTimeEntryPageViewModel)(await Pushed<AddOrEditTimeEntryPage>(app, () => list.AddCommand.Execute(null))).BindingContext;
                // Confirms that the registered NFC service is the dummy one, so the tag must be
                // handed to the view model directly.
                Assert.IsType<CommonAppBaseNetStandard.Services.DummyNfcService>(AppHarness.Get<CommonAppBaseNetStandard.PlatformServices.INfcService>());
                var team = add.UsersDescription;

                // The tag is passed with a null sender and bytes that belong to no user's chip
                // card, as the expected message shows.
                add.OnTagScanned(null, new CommonAppBaseNetStandard.PlatformServices.NfcTag { Id = new byte[] { 4, 9, 9 } });

                // The message names the account's company.
                await Poll.ForOutput(app, string.Format(PortableResources.Diese_Chipkarte_ist_keinem_Mitarbeiter_der_Firma__0__zugeordnet_, "Muster Bau GmbH"));
                // The team stays as it was before the scan.
                Assert.Equal(team, add.UsersDescription);
            }
        }

        // GPS: MainActivity registers DummyGPSService (no position: UpdatePositionAsync throws, GetCachedPositionWithMaxAge
        // returns no task). The standard app turns GPS tracking off after each account-settings sync, even when the
        // server asks for Mandatory, so stop watches are saved without asking the GPS service.
        [Fact]
        public async Task The_standard_app_keeps_gps_off_and_starts_stop_watches_without_a_position()
        {
            // The server asks for mandatory GPS tracking for user 2.
            var (app, _, page) = await LogInAsync(server: store => store.Users.Single(u => u.ID == 2).Settings.GPSTrackingMode = (int)GPSTrackingModes.Mandatory);
            await using (app)
            {
                // After the account-settings sync the local setting is Disabled despite the
                // server's Mandatory.
                Assert.Equal(GPSTrackingModes.Disabled, AppHarness.Get<CommonAppBaseNetStandard.BusinessLayer.IAccountSettingsService<AccountSetting>>().Load().GPSTrackingMode);
                var stopWatch = await OpenStopWatchTabWithProjectAndTaskAsync(app, page);

                stopWatch.SaveCommand.Execute(null);
                await Poll.Until(() => stopWatch.StopWatchIsRunning);

                var running = LocalEntries().Single(t => t.Type == TimeEntryType.StopWatch);
                // No position was taken, so latitude and longitude stay 0.
                Assert.Equal((0d, 0d), (running.StartTimeLatitude, running.StartTimeLongitude));
                Assert.Equal((int)StopWatchCertificationStatus.Certified, running.StopWatchCertificationStatus); // started now by a certified client
            }
        }
    }
}
