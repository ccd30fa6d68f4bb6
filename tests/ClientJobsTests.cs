/*
 * Drives the client-administration screens end to end through their view models, on a harness app
 * backed by an in-process server store. Each test starts its own harness, logs in, opens the
 * client list from the administration tab, and then acts through commands and property setters.
 * Poll waits for the background work to appear in the list, the local entity service, the server
 * store or the printed output. Clients created in the app carry negative IDs until a sync, started
 * by the list's refresh command, gives them the server's IDs; the deletion and naming rules are
 * checked through the alerts the app prints.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.Localized;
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
    /// <summary>Listing, searching, deleting, adding and editing clients, from the administration tab.</summary>
    public class ClientJobsTests
    {
        private static async Task<ClientListPageViewModel> OpenClientListAsync(AppHarness app)
        {
            // LogInAsync returns the root tabbed page; its third child (index 2) carries the
            // administration view model whose command opens the list.
            var tabs = (TabbedPage)await app.LogInAsync();
            ((AdmininistrationPageViewModel)tabs.Children[2].BindingContext).ViewClientsCommand.Execute(null);
            // The client list page is pushed asynchronously, so its view model is only reachable
            // once the harness has seen that page.
            var list = (ClientListPageViewModel)(await app.WaitForPageAsync<ClientListPage>()).BindingContext;
            // Requires both that loading has finished and that at least one item is present, so
            // callers can read the list straight away without an empty first fill slipping
            // through.
            await Poll.Until(() => !list.LoadingData && list.ListItems.Any(), "the client list");
            return list;
        }

        /// <summary>
        /// Flattens the grouped list in display order, so comparing against an array also checks
        /// the sort order.
        /// </summary>
        private static string[] Names(ClientListPageViewModel list) => list.ListItems.SelectMany(g => g).Select(i => i.Name).ToArray();

        private static async Task<AddEditClientPageViewModel> OpenAddClientPageAsync(AppHarness app, ClientListPageViewModel list)
        {
            // The add command pushes the edit page; the view model is taken from the next
            // AddEditClientPage the harness sees.
            list.AddCommand.Execute(null);
            return (AddEditClientPageViewModel)(await app.WaitForPageAsync<AddEditClientPage>()).BindingContext;
        }

        [Fact]
        public async Task The_client_list_shows_the_active_clients_A_to_Z_and_searches_them()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                var list = await OpenClientListAsync(app);

                // Only two clients are listed even though three exist in the database, as the
                // refused-save test counts, and they appear in alphabetical order.
                Assert.Equal(new[] { "Familie Schulz", "Stadtwerke Nord" }, Names(list));
                Assert.True(list.AddEntityVisible);

                // Searching in capitals still finds the mixed-case name, so the search ignores
                // case.
                list.SearchString = "NORD";
                await Poll.Until(() => Names(list).Length == 1, "the search result");
                Assert.Equal("Stadtwerke Nord", Names(list).Single());

                list.SearchString = "Weber";
                await Poll.Until(() => Names(list).Length == 0, "an empty search result");
                // When nothing matches, the empty-list label carries the search text formatted
                // into the localized message.
                Assert.Equal(string.Format(PortableResources.No_clients_are_matching___0__, "Weber"), list.EmptyListLabelText);
            }
        }

        [Fact]
        public async Task Deleting_a_client_that_has_projects_is_refused_with_an_alert()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                var list = await OpenClientListAsync(app);

                // Client 10 has at least one time entry, so the delete is refused and the client
                // must still exist afterwards.
                list.Delete(10);

                await Poll.ForOutput(app, PortableResources.It_is_not_possible_to_delete_this_client_from_this_app_since_there_is_at_least_one_time_entry_assigned_to_it_already__You_can_still_rename_the_client_though_);
                Assert.True(AppHarness.Get<IEntityService<Client>>().Exists(10));
            }
        }

        [Fact]
        public async Task A_client_added_on_its_page_is_stored_uploaded_on_sync_and_can_then_no_longer_be_deleted_in_the_app()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                var list = await OpenClientListAsync(app);
                var page = await OpenAddClientPageAsync(app, list);
                Assert.Equal(PortableResources.New_Client, page.PageTitle);

                page.ClientName = "Neukunde Weber";
                page.SaveCommand.Execute(null);

                await Poll.Until(() => Names(list).Contains("Neukunde Weber"), "the new client in the list");
                var local = AppHarness.Get<IEntityService<Client>>().LoadAll(c => c.Name == "Neukunde Weber").Single();
                // A client saved in the app but not yet uploaded gets a negative local ID.
                Assert.True(local.ID < 0);

                // Refreshing the list starts a sync, which uploads the new client.
                list.RefreshCommand.Execute(null);

                await Poll.Until(() => app.Server.Store.Clients.Any(c => c.Name == "Neukunde Weber"), "the client on the server");
                var onServer = app.Server.Store.Clients.Single(c => c.Name == "Neukunde Weber");
                // After the upload, the local row is found under the server's ID instead of the
                // negative one.
                await Poll.Until(() => AppHarness.Get<IEntityService<Client>>().Exists(onServer.ID), "the server's ID in the app");

                // Once uploaded, a delete is refused with a different alert from the one for a
                // client that has time entries.
                list.Delete(onServer.ID);

                await Poll.ForOutput(app, PortableResources.It_is_not_possible_to_delete_this_client_in_this_app_since_it_has_already_been_uploaded_to_the_LogMyTime_Website__You_might_still_be_be_able_to_delete_it_if_you_go_to_the_Website_though_);
            }
        }

        [Fact]
        public async Task A_client_added_from_the_client_picker_of_a_project_is_chosen_for_it_and_both_pages_close()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                var tabs = (TabbedPage)await app.LogInAsync();
                ((AdmininistrationPageViewModel)tabs.Children[2].BindingContext).ViewProjectsCommand.Execute(null);
                var projects = (ProjectListPageViewModel)(await app.WaitForPageAsync<ProjectListPage>()).BindingContext;
                projects.AddCommand.Execute(null);
                var project = (AddEditProjectPageViewModel)(await app.WaitForPageAsync<AddEditProjectPage>()).BindingContext;
                // Tapping the client row of a new project opens the same client list page, this
                // time as a picker, and adding from there reuses the add page.
                project.ClientRowTappedCommand.Execute(null);
                var picker = (ClientListPageViewModel)(await app.WaitForPageAsync<ClientListPage>()).BindingContext;
                var page = await OpenAddClientPageAsync(app, picker);

                page.ClientName = "Bauherr Krause";
                page.SaveCommand.Execute(null);

                // Equals(object, object) also works while ClientName is still null during polling.
                await Poll.Until(() => Equals(project.ClientName, "Bauherr Krause"), "the new client chosen for the project");
                await Poll.Until(() => AppHarness.Get<INavigation>().NavigationStack.Last() is AddEditProjectPage, "the project page shown again");
                // The picker and the add page have both been popped, leaving the tabbed page, the
                // project list and the project page on the stack.
                Assert.Equal(3, AppHarness.Get<INavigation>().NavigationStack.Count);
            }
        }

        [Fact]
        public async Task A_client_not_yet_uploaded_is_deleted_from_the_database()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                var list = await OpenClientListAsync(app);
                var page = await OpenAddClientPageAsync(app, list);
                page.ClientName = "Probekunde";
                page.SaveCommand.Execute(null);
                await Poll.Until(() => Names(list).Contains("Probekunde"), "the new client in the list");
                // The ID is read back by name because it is assigned locally, as a negative
                // number, only when the client is saved.
                var id = AppHarness.Get<IEntityService<Client>>().LoadAll(c => c.Name == "Probekunde").Single().ID;

                list.Delete(id);

                await Poll.ForOutput(app, PortableResources.The_client_has_been_successfully_deleted_);
                // A client that was never uploaded is removed from the database outright rather
                // than refused.
                Assert.False(AppHarness.Get<IEntityService<Client>>().Exists(id));
                await Poll.Until(() => !Names(list).Contains("Probekunde"), "the list without the client");
            }
        }

        [Fact]
        public async Task Editing_a_client_renames_it_in_the_database_and_on_the_server()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                var list = await OpenClientListAsync(app);
                // ItemTapped is awaited directly with a null sender; the item for client 11 is
                // taken from the flattened groups.
                await list.ItemTapped(null, new ItemTappedEventArgs(null, list.ListItems.SelectMany(g => g).Single(c => c.ID == 11)));
                var page = (AddEditClientPageViewModel)(await app.WaitForPageAsync<AddEditClientPage>()).BindingContext;
                Assert.Equal("Familie Schulz", page.ClientName);

                page.ClientName = "Familie Schulz-Meier";
                page.SaveCommand.Execute(null);

                await Poll.Until(() => Names(list).Contains("Familie Schulz-Meier"), "the renamed client in the list");
                var client = AppHarness.Get<IEntityService<Client>>().Load(11);
                Assert.Equal("Familie Schulz-Meier", client.Name);
                // The rename marks the client for upload, and the refresh below then pushes the
                // new name to the server's client with the same ID.
                Assert.True(client.ChangedSinceLastSynchronization);

                list.RefreshCommand.Execute(null);

                await Poll.Until(() => app.Server.Store.Clients.Single(c => c.ID == 11).Name == "Familie Schulz-Meier", "the new name on the server");
            }
        }

        [Fact]
        public async Task A_client_without_a_name_or_with_a_name_already_taken_is_refused_and_not_stored()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                var list = await OpenClientListAsync(app);
                var page = await OpenAddClientPageAsync(app, list);

                // Saving with an empty name produces the name-required alert before any duplicate
                // check is exercised.
                page.SaveCommand.Execute(null);
                await Poll.ForOutput(app, Admin.Bitte_geben_Sie_einen_Kundennamen_ein_);

                page.ClientName = "Stadtwerke Nord";
                page.SaveCommand.Execute(null);

                await Poll.ForOutput(app, Admin.Es_gibt_bereits_einen_Kunden_mit_dem_gleichen_Namen_);
                // A total of 3 shows that neither refused save added a row, and the add page still
                // being current shows it did not close.
                Assert.Equal(3, AppHarness.Get<IEntityService<Client>>().LoadAll(c => true).Count());
                Assert.IsType<AddEditClientPage>(app.CurrentPage);
            }
        }

        [Fact]
        public async Task A_client_whose_name_the_server_already_has_takes_the_servers_client_on_upload()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                // an old, deactivated client on the server: the app never downloads it, the server refuses a second one (409)
                var store = app.Server.Store;
                // The deactivated client is added straight into the store under its lock, because
                // the harness server may serve requests on other threads.
                var old = new EvroTroServer.Client { ID = store.NewId(), CompanyID = 1, Name = "Weber KG", Comment = "", Active = false, LastChangeTime = DateTime.Now.AddYears(-1) };
                lock (store.Lock)
                {
                    store.Clients.Add(old);
                }
                var list = await OpenClientListAsync(app);
                var page = await OpenAddClientPageAsync(app, list);
                page.ClientName = "Weber KG";
                page.SaveCommand.Execute(null);
                await Poll.Until(() => Names(list).Contains("Weber KG"), "the new client in the list");

                list.RefreshCommand.Execute(null);

                // On upload the app adopts the old server client's ID: the store still holds a
                // single client with that name, and no negative-ID client is left locally.
                await Poll.Until(() => AppHarness.Get<IEntityService<Client>>().Exists(old.ID), "the server's client ID in the app");
                Assert.Single(store.Clients, c => c.Name == "Weber KG");
                Assert.Empty(AppHarness.Get<IEntityService<Client>>().LoadAll(c => c.ID < 0));
            }
        }
    }
}
