using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using CommonAppBaseNetStandard.ApiProxies;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.EntityServices;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.PlatformServices;
using CommonAppBaseNetStandard.Services;
using CommonAppBaseNetStandard.Synchronization;
using CommonAppBaseNetStandard.SyncManagers;
using CommonAppBaseNetStandard.UI;
using ServerHost = EvroTroServer.ServerHost;
using SimpleInjector;
using Xunit;

namespace EvroTro.Tests
{
    /// <summary>
    /// The app's login and synchronization (StandardAppDomainSyncManager with its entity sync managers, API proxies and
    /// LMTODataClient, wired as DependencyInjector wires them) against the server stand-in on 127.0.0.1.
    /// </summary>
    [Collection("data layer")]
    public class ServerSyncTests : IAsyncLifetime
    {
        private ServerHost _server;
        private DataLayerContainer _app;

        public async Task InitializeAsync()
        {
            _server = await ServerHost.StartAsync(0);
            _app = new DataLayerContainer(c =>
            {
                var assembly = typeof(LMTODataClient).Assembly;
                c.Register<IWebRequestExceptionParser, WebRequestExceptionParser>();
                c.Register<ILMTODataClient>(() => new LMTODataClient(_server.BaseUrl, "EvroTro tests", c.GetInstance<AccountSettingsService>(), c.GetInstance<ILogger>()));
                c.Register<IAccountSettingApiCollectionProxy<CommonAppBaseNetStandard.APIEntities.AccountSetting>, AccountSettingApiCollectionProxy>();
                c.Register(typeof(IApiCollectionProxy<>), new[] { assembly });
                c.Register(typeof(IEntitySyncManager<>), new[] { assembly });
                c.Register<IAccountSettingsSyncManager, AccountSettingsSyncManager>();
                c.Register<IInternetStatusService>(() => new InternetStatusService(), Lifestyle.Singleton);
                c.RegisterInstance<ILocalizationService>(new TestLocalization());
                c.RegisterInstance<IBackgroundThreadService>(new TestBackgroundThreads());
            });
        }

        public async Task DisposeAsync()
        {
            _app.Dispose();
            await _server.DisposeAsync();
        }

        private StandardAppDomainSyncManager SyncManager => _app.Get<StandardAppDomainSyncManager>();

        private async Task LogInAsAnna()
        {
            var result = await SyncManager.GetApiKey(CancellationToken.None, "anna@musterbau.example", "anna-pass", null, false);
            Assert.Equal(DomainSynchronizationResultType.Success, result.ResultType);
        }

        [Fact]
        public async Task GetApiKey_with_the_seeded_login_stores_the_users_key()
        {
            await LogInAsAnna();

            var settings = _app.Get<IAccountSettingsService<AccountSetting>>().Load();
            Assert.Equal(_server.Store.Users.Single(u => u.Email == "anna@musterbau.example").ApiKey, settings.ApiKey);
            Assert.Equal("Muster Bau GmbH", settings.CompanyName);
        }

        [Fact]
        public async Task GetApiKey_with_a_wrong_password_fails_with_the_invalid_login_message()
        {
            var result = await SyncManager.GetApiKey(CancellationToken.None, "anna@musterbau.example", "wrong", null, false);

            Assert.Equal(DomainSynchronizationResultType.Failed, result.ResultType);
            Assert.Equal(CommonAppBaseNetStandard.Localized.Profile.Ungültiger_Benutzername_oder_Passwort, result.ErrorMessage);
            Assert.Null(_app.Get<IAccountSettingsService<AccountSetting>>().Load().ApiKey);
        }

        [Fact]
        public async Task Synchronize_downloads_the_servers_entities_into_the_database()
        {
            await LogInAsAnna();

            var result = await SyncManager.Synchronize(CancellationToken.None, false);

            Assert.Equal(DomainSynchronizationResultType.Success, result.ResultType);
            var store = _server.Store;
            Assert.Equal(store.Clients.Select(e => e.ID).OrderBy(i => i), IdsOf<Client>());
            Assert.Equal(store.Projects.Select(e => e.ID).OrderBy(i => i), IdsOf<Project>());
            Assert.Equal(store.Tasks.Select(e => e.ID).OrderBy(i => i), IdsOf<CommonAppBaseNetStandard.DataObjects.Task>());
            Assert.Equal(store.Users.Select(e => e.ID).OrderBy(i => i), IdsOf<User>());
            // team time entries are downloaded only when the user turns team reports on: the user's own ones
            var userId = _app.Get<IAccountSettingsService<AccountSetting>>().Load().UserID;
            Assert.Equal(store.TimeEntries.Where(t => t.UserID == userId).Select(e => e.ID).OrderBy(i => i), IdsOf<TimeEntry>());
        }

        [Fact]
        public async Task A_client_added_locally_is_uploaded_and_gets_the_servers_id()
        {
            await LogInAsAnna();
            await SyncManager.Synchronize(CancellationToken.None, false);
            var clients = _app.Get<IEntityService<Client>>();
            var client = new Client { Name = "Neukunde Weber", Comment = "", Active = true };
            await clients.AddAsync(client);
            Assert.True(client.ID < 0);

            var result = await SyncManager.Synchronize(CancellationToken.None, false);

            Assert.Equal(DomainSynchronizationResultType.Success, result.ResultType);
            var onServer = _server.Store.Clients.Single(c => c.Name == "Neukunde Weber");
            var local = clients.LoadAll(c => c.Name == "Neukunde Weber").Single();
            Assert.Equal(onServer.ID, local.ID);
            Assert.False(local.ChangedSinceLastSynchronization);
        }

        [Fact]
        public async Task GetApiKey_with_an_api_key_as_login_accepts_the_key()
        {
            var key = _server.Store.Users.Single(u => u.Email == "bernd@musterbau.example").ApiKey;

            var result = await SyncManager.GetApiKey(CancellationToken.None, key, "", null, false);

            Assert.Equal(DomainSynchronizationResultType.Success, result.ResultType);
            Assert.Equal("bernd@musterbau.example", _app.Get<IAccountSettingsService<AccountSetting>>().Load().UserEmail);
        }

        [Fact]
        public async Task A_time_entry_deleted_locally_is_deleted_on_the_server()
        {
            await LogInAsAnna();
            await SyncManager.Synchronize(CancellationToken.None, false);
            var timeEntries = (TimeEntriesEntityService)_app.Get<ISoftDeleteableEntityService<TimeEntry>>();
            var id = timeEntries.LoadAll(t => true).First().ID;
            await timeEntries.DeleteWithConfirmation(new List<int> { id });

            var result = await SyncManager.Synchronize(CancellationToken.None, false);

            Assert.Equal(DomainSynchronizationResultType.Success, result.ResultType);
            Assert.DoesNotContain(_server.Store.TimeEntries, t => t.ID == id);
            timeEntries.ShowHiddenEntities = true;
            Assert.False(timeEntries.Exists(id));
        }

        private int[] IdsOf<T>() where T : class, CommonAppBaseNetStandard.DataLayer.IDataObject
        {
            var service = _app.Get<IEntityService<T>>();
            service.ShowHiddenEntities = true;
            return service.LoadAll(e => true).Select(e => e.ID).OrderBy(i => i).ToArray();
        }

        private class TestLocalization : ILocalizationService
        {
            public LocalizationMode CurrentMode => LocalizationMode.German;
            public CultureInfo GetCurrentCultureInfo() => CultureInfo.CurrentCulture;
            public void SetLocale(CultureInfo ci) { }
            public void AutoSetLanguage() { }
            public void SetLanguage(string locale) { }
        }

        private class TestBackgroundThreads : IBackgroundThreadService
        {
            public void RunInBackground(Action theAction) => theAction();
            public void RunOnUIThread(Action theAction) => theAction();
        }
    }
}
