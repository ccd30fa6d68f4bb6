/*
 * Drives the project and task administration screens through AppHarness and checks the view
 * models, the stored entities and, for uploads, the test server's store. Each test starts its own
 * harness and opens a list from the administration tab through the two open helpers, which return
 * only once the list has stopped loading and holds items. The tests then act on the view models
 * directly: they set search strings, execute commands and await ItemTapped with
 * ItemTappedEventArgs built from flattened list items. Refused actions are checked by waiting for
 * the localized message in the harness output and then checking that the stored entity is
 * unchanged.
 */
using System.Linq;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Localized;
using CommonAppBaseNetStandard.Pages;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.UI;
using CommonAppBaseNetStandard.ViewModels;
using CommonAppBaseNetStandard.ViewModels.EntityLists;
using StandardAppBase.NetStandard.ViewModels;
using Xamarin.Forms;
using Xunit;
using Task = System.Threading.Tasks.Task;

namespace EvroTro.Tests
{
    /// <summary>Listing, searching, deleting, adding and editing projects and tasks, from the administration tab and as pickers.</summary>
    public class ProjectAndTaskJobsTests
    {
        /// <summary>
        /// Waits for loading to finish and for at least one item, because the tests go straight on
        /// to Single lookups and Names snapshots that would fail or race on a list that is empty or
        /// still loading.
        /// </summary>
        private static async System.Threading.Tasks.Task<ProjectListPageViewModel> OpenProjectListAsync(AppHarness app)
        {
            (await UserSteps.OpenAdministrationAsync(app)).ViewProjectsCommand.Execute(null);
            // The cast assumes the page opened by ViewProjectsCommand is bound to a
            // ProjectListPageViewModel. Any other binding context throws InvalidCastException
            // here.
            var list = (ProjectListPageViewModel)(await app.WaitForPageAsync<ProjectListPage>()).BindingContext;
            await Poll.Until(() => !list.LoadingData && list.ListItems.Any(), "the project list");
            return list;
        }

        /// <summary>
        /// Same as the project helper, for the task list reached through ViewTasksCommand.
        /// </summary>
        private static async System.Threading.Tasks.Task<TaskListPageViewModel> OpenTaskListAsync(AppHarness app)
        {
            (await UserSteps.OpenAdministrationAsync(app)).ViewTasksCommand.Execute(null);
            var list = (TaskListPageViewModel)(await app.WaitForPageAsync<TaskListPage>()).BindingContext;
            await Poll.Until(() => !list.LoadingData && list.ListItems.Any(), "the task list");
            return list;
        }

        /// <summary>
        /// Flattens the client groups into one array in group order and then item order, so
        /// comparing it with an expected array also checks the order.
        /// </summary>
        private static string[] Names(ProjectListPageViewModel list) => list.ListItems.SelectMany(g => g).Select(i => i.Name).ToArray();

        /// <summary>
        /// Flattens the task groups into one array of descriptions, in the same way Names does for
        /// projects.
        /// </summary>
        private static string[] Descriptions(TaskListPageViewModel list) => list.ListItems.SelectMany(g => g).Select(i => i.Description).ToArray();

        [Fact]
        public async Task The_project_list_groups_projects_by_client_and_refuses_to_delete_one_with_time_entries()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                var list = await OpenProjectListAsync(app);
                // The groups are compared by client name in sequence, which fixes both which
                // clients have projects and the order they are listed in.
                Assert.Equal(new[] { "Familie Schulz", "Stadtwerke Nord" }, list.ListItems.Select(g => g.ClientName));

                // The lower-case term matches the client's name and not the project's, so a single
                // hit shows that the search ignores case and also looks at client names.
                list.SearchString = "stadtwerke";
                await Poll.Until(() => Names(list).Length == 1, "the search result");
                Assert.Equal("Umspannwerk Ost", Names(list).Single());

                // Project 30 is the one the search left. Time entries refer to it, so the delete
                // must be refused with the message below while the project stays stored.
                list.Delete(30);

                await Poll.ForOutput(app, PortableResources.It_is_not_possible_to_delete_this_project_from_this_app_since_there_is_at_least_one_time_entry_assigned_to_it_already__You_can_still_rename_the_project_or_reassign_it_to_a_different_client_though_);
                Assert.True(AppHarness.Get<IEntityService<Project>>().Exists(30));
            }
        }

        [Fact]
        public async Task A_project_added_with_a_client_chosen_from_the_client_list_is_stored_and_uploaded()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                var list = await OpenProjectListAsync(app);
                list.AddCommand.Execute(null);
                // A new project's edit page opens from AddCommand. The name is set directly on its
                // view model.
                var page = (AddEditProjectPageViewModel)(await app.WaitForPageAsync<AddEditProjectPage>()).BindingContext;
                page.ProjectName = "Neubau Halle 3";

                // Tapping the client row opens the client list as a picker. It is awaited until
                // loaded before an item is tapped.
                page.ClientRowTappedCommand.Execute(null);
                var picker = (ClientListPageViewModel)(await app.WaitForPageAsync<ClientListPage>()).BindingContext;
                await Poll.Until(() => !picker.LoadingData && picker.ListItems.Any(), "the client picker");
                // The client item is found by name in the flattened groups. Tapping it must hand
                // the choice back to the edit page, as the next assert checks through ClientName.
                await picker.ItemTapped(null, new ItemTappedEventArgs(null, picker.ListItems.SelectMany(g => g).Single(c => c.Name == "Stadtwerke Nord")));
                Assert.Equal("Stadtwerke Nord", page.ClientName);
                page.SaveCommand.Execute(null);

                await Poll.Until(() => Names(list).Contains("Neubau Halle 3"), "the new project in the list");
                // The local record must already carry client ID 10 before any synchronisation
                // runs.
                Assert.Equal(10, AppHarness.Get<IEntityService<Project>>().LoadAll(p => p.Name == "Neubau Halle 3").Single().ClientID);

                // Refresh starts the synchronisation. The server store is polled because the
                // upload is not complete when the command returns.
                list.RefreshCommand.Execute(null);

                await Poll.Until(() => app.Server.Store.Projects.Any(p => p.Name == "Neubau Halle 3"), "the project on the server");
                Assert.Equal(10, app.Server.Store.Projects.Single(p => p.Name == "Neubau Halle 3").ClientID);
            }
        }

        [Fact]
        public async Task A_project_added_without_client_under_a_name_the_server_has_becomes_that_project_at_the_synchronisation()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                var list = await OpenProjectListAsync(app);
                list.AddCommand.Execute(null);
                var page = (AddEditProjectPageViewModel)(await app.WaitForPageAsync<AddEditProjectPage>()).BindingContext;
                // No client is chosen and the name equals project 30's, so for a while two local
                // projects share that name: the seeded one and the new one.
                page.ProjectName = "Umspannwerk Ost";
                page.SaveCommand.Execute(null);
                var projects = AppHarness.Get<IEntityService<Project>>();
                await Poll.Until(() => projects.LoadAll(p => p.Name == "Umspannwerk Ost").Count() == 2, "the new project stored");

                list.RefreshCommand.Execute(null);

                // After the synchronisation only one record with that name may remain. It must
                // have ID 30, client 10 and no sync error, so the new project was merged onto the
                // server's and not uploaded as a second project.
                await Poll.Until(() => projects.LoadAll(p => p.Name == "Umspannwerk Ost").Count() == 1, "the new project merged into project 30");
                var merged = projects.LoadAll(p => p.Name == "Umspannwerk Ost").Single();
                Assert.Equal((30, 10, null), (merged.ID, merged.ClientID, merged.LastSyncError));
            }
        }

        [Fact]
        public async Task A_project_given_the_name_of_another_project_of_the_same_client_is_refused()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                var list = await OpenProjectListAsync(app);
                // Opens project 31 for editing by tapping its flattened list item.
                await list.ItemTapped(null, new ItemTappedEventArgs(null, list.ListItems.SelectMany(g => g).Single(p => p.Item.ID == 31)));
                var page = (AddEditProjectPageViewModel)(await app.WaitForPageAsync<AddEditProjectPage>()).BindingContext;

                // Renaming it to project 30's name and then moving it to client 10, project 30's
                // client, makes two projects of one client share a name.
                page.ProjectName = "Umspannwerk Ost";
                page.ClientRowTappedCommand.Execute(null);
                var picker = (ClientListPageViewModel)(await app.WaitForPageAsync<ClientListPage>()).BindingContext;
                await Poll.Until(() => !picker.LoadingData && picker.ListItems.Any(), "the client picker");
                await picker.ItemTapped(null, new ItemTappedEventArgs(null, picker.ListItems.SelectMany(g => g).Single(c => c.ID == 10)));
                page.SaveCommand.Execute(null);

                // After the refusal message, project 31 must still have its original name and
                // client 11, so nothing from the edit page reached the database.
                await Poll.ForOutput(app, Admin.Es_gibt_bereits_ein_Projekt_mit_dem_gleichen_Namen);
                var stored = AppHarness.Get<IEntityService<Project>>().Load(31);
                Assert.Equal("Badsanierung Schulz", stored.Name);
                Assert.Equal(11, stored.ClientID);
            }
        }

        [Fact]
        public async Task The_task_list_says_when_no_task_matches_and_refuses_to_delete_a_task_in_use()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                var list = await OpenTaskListAsync(app);
                // The three tasks are expected in exactly this order.
                Assert.Equal(new[] { "Fahrzeit", "Montage", "Planung" }, Descriptions(list));

                // No task matches this term, so the list must become empty and the label must be
                // the resource text with the term put in its placeholder.
                list.SearchString = "Statik";
                await Poll.Until(() => Descriptions(list).Length == 0, "an empty search result");
                Assert.Equal(string.Format(PortableResources.No_tasks_are_matching___0__, "Statik"), list.EmptyListLabelText);

                // Task 20 has time entries, so the delete must be refused and the task must remain
                // stored.
                list.Delete(20);

                await Poll.ForOutput(app, PortableResources.It_is_not_possible_to_delete_this_task_from_this_app_since_there_is_at_least_one_time_entry_assigned_to_it_already__You_can_still_rename_the_task_though_);
                // The full type name is needed because the Task alias at the top of the file
                // refers to System.Threading.Tasks.Task.
                Assert.True(AppHarness.Get<IEntityService<CommonAppBaseNetStandard.DataObjects.Task>>().Exists(20));
            }
        }

        [Fact]
        public async Task A_task_added_in_the_administration_is_stored_and_a_one_letter_description_is_refused()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                var list = await OpenTaskListAsync(app);
                list.AddCommand.Execute(null);
                var page = (AddEditTaskPageViewModel)(await app.WaitForPageAsync<AddEditTaskPage>()).BindingContext;
                // A new task's page starts with Billable set.
                Assert.True(page.Billable);

                // A one-letter description must be refused with the length message. The same view
                // model then gets a valid name and is saved again.
                page.TaskName = "X";
                page.SaveCommand.Execute(null);
                await Poll.ForOutput(app, Admin.Die_Taetigkeit_muss_1_bis_50_Zeichen_lang_sein_);

                page.TaskName = "Abnahme";
                page.SaveCommand.Execute(null);

                await Poll.Until(() => Descriptions(list).Contains("Abnahme"), "the new task in the list");
                var task = AppHarness.Get<IEntityService<CommonAppBaseNetStandard.DataObjects.Task>>().LoadAll(t => t.Description == "Abnahme").Single();
                // The stored task has a negative ID and has kept the billable default through the
                // save.
                Assert.True(task.ID < 0 && task.Billable);
            }
        }

        [Fact]
        public async Task A_task_added_from_the_picker_of_a_project_is_assigned_to_that_project()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                // Login is done here because the picker page is built directly by the factory
                // instead of being reached through the tabs.
                await app.LogInAsync();
                int? picked = null;
                // Builds the task picker for project 31. The callback records the ID it reports,
                // which is how the test learns which task was picked.
                var pickerPage = AppHarness.Get<ITimeTrackingPageFactory>().CreateTaskListPage(0, id => picked = id, false, 31);
                await AppHarness.Get<INavigation>().PushAsync(pickerPage);
                var picker = (TaskListPageViewModel)pickerPage.BindingContext;
                await Poll.Until(() => !picker.LoadingData && picker.ListItems.Any(), "the task picker");
                // Only two of the three tasks are offered for this project.
                Assert.Equal(new[] { "Fahrzeit", "Montage" }, Descriptions(picker));

                picker.AddCommand.Execute(null);
                var page = (AddEditTaskPageViewModel)(await app.WaitForPageAsync<AddEditTaskPage>()).BindingContext;
                page.TaskName = "Fliesen legen";
                page.SaveCommand.Execute(null);

                // Saving on the add page opened from the picker must report the new task through
                // the callback.
                await Poll.Until(() => picked.HasValue, "the picked task");
                var task = AppHarness.Get<IEntityService<CommonAppBaseNetStandard.DataObjects.Task>>().Load(picked.Value);
                Assert.Equal("Fliesen legen", task.Description);
                // The new task's ID is appended to the project's AssignedTasks. For example, a new
                // ID of 5 gives the expected string 21,22,5.
                Assert.Equal("21,22," + task.ID, AppHarness.Get<IEntityService<Project>>().Load(31).AssignedTasks);
                // Both the add page and the picker must be popped, leaving one page on the
                // navigation stack.
                await Poll.Until(() => AppHarness.Get<INavigation>().NavigationStack.Count == 1, "the picker and the add page popped");
            }
        }
    }
}
