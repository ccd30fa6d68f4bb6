using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.EntityServices;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.Synchronization;
using CommonAppBaseNetStandard.SyncManagers;
using Xunit;

namespace EvroTro.Tests
{
    /// <summary>
    /// The app's login and synchronization (its domain sync manager with the entity sync managers, API proxies and
    /// LMTODataClient, as the app wires them) against the server stand-in on 127.0.0.1.
    /// </summary>
    public class ServerSyncTests : IAsyncLifetime
    {
        private AppHarness _app;

        public async Task InitializeAsync() => _app = await AppHarness.StartAsync();

        public async Task DisposeAsync() => await _app.DisposeAsync();

        private static IDomainSyncManager SyncManager => AppHarness.Get<IDomainSyncManager>();

        private async Task LogInAsAnna()
        {
            var result = await SyncManager.GetApiKey(CancellationToken.None, "anna@musterbau.example", "anna-pass", null, false);
            Assert.Equal(DomainSynchronizationResultType.Success, result.ResultType);
        }

        [Fact]
        public async Task GetApiKey_with_the_seeded_login_stores_the_users_key()
        {
            await LogInAsAnna();

            var settings = AppHarness.Get<IAccountSettingsService<AccountSetting>>().Load();
            Assert.Equal(_app.Server.Store.Users.Single(u => u.Email == "anna@musterbau.example").ApiKey, settings.ApiKey);
            Assert.Equal("Muster Bau GmbH", settings.CompanyName);
        }

        [Fact]
        public async Task GetApiKey_with_a_wrong_password_fails_with_the_invalid_login_message()
        {
            var result = await SyncManager.GetApiKey(CancellationToken.None, "anna@musterbau.example", "wrong", null, false);

            Assert.Equal(DomainSynchronizationResultType.Failed, result.ResultType);
            Assert.Equal(CommonAppBaseNetStandard.Localized.Profile.Ungültiger_Benutzername_oder_Passwort, result.ErrorMessage);
            Assert.Null(AppHarness.Get<IAccountSettingsService<AccountSetting>>().Load().ApiKey);
        }

        [Fact]
        public async Task Synchronize_downloads_the_servers_entities_into_the_database()
        {
            await LogInAsAnna();

            var result = await SyncManager.Synchronize(CancellationToken.None, false);

            Assert.Equal(DomainSynchronizationResultType.Success, result.ResultType);
            var store = _app.Server.Store;
            Assert.Equal(store.Clients.Select(e => e.ID).OrderBy(i => i), IdsOf<Client>());
            Assert.Equal(store.Projects.Select(e => e.ID).OrderBy(i => i), IdsOf<Project>());
            Assert.Equal(store.Tasks.Select(e => e.ID).OrderBy(i => i), IdsOf<CommonAppBaseNetStandard.DataObjects.Task>());
            Assert.Equal(store.Users.Select(e => e.ID).OrderBy(i => i), IdsOf<User>());
            // team time entries are downloaded only when the user turns team reports on: the user's own ones
            var userId = AppHarness.Get<IAccountSettingsService<AccountSetting>>().Load().UserID;
            Assert.Equal(store.TimeEntries.Where(t => t.UserID == userId).Select(e => e.ID).OrderBy(i => i), IdsOf<TimeEntry>());
        }

        [Fact]
        public async Task A_client_added_locally_is_uploaded_and_gets_the_servers_id()
        {
            await LogInAsAnna();
            await SyncManager.Synchronize(CancellationToken.None, false);
            var clients = AppHarness.Get<IEntityService<Client>>();
            var client = new Client { Name = "Neukunde Weber", Comment = "", Active = true };
            await clients.AddAsync(client);
            Assert.True(client.ID < 0);

            var result = await SyncManager.Synchronize(CancellationToken.None, false);

            Assert.Equal(DomainSynchronizationResultType.Success, result.ResultType);
            var onServer = _app.Server.Store.Clients.Single(c => c.Name == "Neukunde Weber");
            var local = clients.LoadAll(c => c.Name == "Neukunde Weber").Single();
            Assert.Equal(onServer.ID, local.ID);
            Assert.False(local.ChangedSinceLastSynchronization);
        }

        [Fact]
        public async Task GetApiKey_with_an_api_key_as_login_accepts_the_key()
        {
            var key = _app.Server.Store.Users.Single(u => u.Email == "bernd@musterbau.example").ApiKey;

            var result = await SyncManager.GetApiKey(CancellationToken.None, key, "", null, false);

            Assert.Equal(DomainSynchronizationResultType.Success, result.ResultType);
            Assert.Equal("bernd@musterbau.example", AppHarness.Get<IAccountSettingsService<AccountSetting>>().Load().UserEmail);
        }

        [Fact]
        public async Task A_time_entry_deleted_locally_is_deleted_on_the_server()
        {
            await LogInAsAnna();
            await SyncManager.Synchronize(CancellationToken.None, false);
            var timeEntries = (TimeEntriesEntityService)AppHarness.Get<ISoftDeleteableEntityService<TimeEntry>>();
            var id = timeEntries.LoadAll(t => true).First().ID;
            _app.Answer("1");
            await timeEntries.DeleteWithConfirmation(new List<int> { id });

            var result = await SyncManager.Synchronize(CancellationToken.None, false);

            Assert.Equal(DomainSynchronizationResultType.Success, result.ResultType);
            Assert.DoesNotContain(_app.Server.Store.TimeEntries, t => t.ID == id);
            timeEntries.ShowHiddenEntities = true;
            Assert.False(timeEntries.Exists(id));
        }

        private int[] IdsOf<T>() where T : class, CommonAppBaseNetStandard.DataLayer.IDataObject
        {
            var service = AppHarness.Get<IEntityService<T>>();
            service.ShowHiddenEntities = true;
            return service.LoadAll(e => true).Select(e => e.ID).OrderBy(i => i).ToArray();
        }
    }
}
