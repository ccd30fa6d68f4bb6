/*
 * Runs synchronization between the local entity stores and the server, sending each public
 * operation (API-key login, terminal-PIN upload, minimal or full sync) through
 * PerformSynchronization. That method checks connectivity, holds a process-wide busy flag,
 * optionally wraps the work in a time-entry transaction and turns any exception into a
 * SynchronizationResult. A full sync reads account settings, fetches a changes digest, downloads
 * changed entities type by type, removes server-side deletions and uploads local changes. It then
 * repeats digest-and-download until nothing new arrives and stores the server time for the next
 * run. Per-entity steps go through PrepareSyncStep and FinishSyncStep, which raise step events and
 * relay each manager's progress. Account settings are the shared state: their force flags steer
 * what is downloaded and are cleared once honoured.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using CommonAppBaseNetStandard.APIEntities;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.DataObjects.Interfaces;
using CommonAppBaseNetStandard.EntityServices;
using CommonAppBaseNetStandard.Extensions;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.PlatformServices;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.Synchronization;
using CommonAppBaseNetStandard.UI;
using AccountSetting = CommonAppBaseNetStandard.DataObjects.AccountSetting;
using Task = CommonAppBaseNetStandard.DataObjects.Task;

namespace CommonAppBaseNetStandard.SyncManagers
{
    /// <summary>
    /// Subclasses supply DownloadTimeEntriesByDefault and may override MinimalisticSyncAllowed,
    /// SyncAccountSettings and ValidateNewAccountSettings; everything else is fixed here.
    /// </summary>
    public abstract class AbstractDomainSyncManager : IDomainSyncManager
    {
        /// <summary>
        /// Holds the same instance as _accountSettingsService (both are assigned from
        /// accountSettingsService in the constructor), so an update through either one changes the
        /// same stored settings.
        /// </summary>
        protected readonly IAccountSettingsService<AccountSetting> AccountSettingsService;
        private readonly IAccountSettingsSyncManager _accountSettingsSyncManager;
        private readonly IEntityService<Client> _clientsService;
        private readonly IEntitySyncManager<Client> _clientsSyncManager;
        private readonly IEntitySyncManager<Department> _departmentsSyncManager;
        private readonly IWebRequestExceptionParser _exceptionParser;
        private readonly ILocalizationService _localizationService;
        private readonly ILogger _logger;
        private readonly ILMTODataClient _oDataClient;
        private readonly IEntityService<Project> _projectsService;
        private readonly IEntitySyncManager<Project> _projectsSyncManager;
        private readonly IEntityService<Task> _tasksService;
        private readonly IEntitySyncManager<Task> _tasksSyncManager;
        /// <summary>
        /// Besides change and error queries, this service supplies the transaction wrapper for
        /// every synchronization and is cast to TimeEntriesEntityService for purging, so it must
        /// actually be of that type.
        /// </summary>
        protected readonly ISoftDeleteableEntityService<TimeEntry> _timeEntriesService;
        private readonly IEntitySyncManager<TimeEntry> _timeEntrySyncManager;
        private readonly IEntityService<User> _usersService;
        private readonly IEntitySyncManager<User> _usersSyncManager;
        private readonly IAccountSettingsService<AccountSetting> _accountSettingsService;
        private readonly IInternetStatusService _internetStatusService;
        private readonly IClientSpecificParameters _clientSpecificParameters;
        /// <summary>
        /// Static, so the busy state is shared by every instance in the process; one manager
        /// running blocks all others until PerformSynchronization clears it.
        /// </summary>
        private static bool _busy;
        private IAnalyticsService _analyticsService;
        /// <summary>
        /// Copied into the account settings after a successful API-key fetch; later syncs read the
        /// stored DownloadTimeEntries value, not this property.
        /// </summary>
        public abstract bool DownloadTimeEntriesByDefault { get; }


        /// <summary>
        /// Only stores the injected services; no I/O or validation happens here, so any null
        /// dependency surfaces at the first call that uses it.
        /// </summary>
        public AbstractDomainSyncManager(
            IEntitySyncManager<Client> clientsSyncManager,
            IEntitySyncManager<Project> projectsSyncManager, IEntitySyncManager<Task> tasksSyncManager,
            IEntitySyncManager<User> usersSyncManager, IEntitySyncManager<TimeEntry> timeEntrySyncManager,
            IAccountSettingsSyncManager accountSettingsSyncManager, ILMTODataClient oDataClient,
            IAccountSettingsService<AccountSetting> accountSettingsService, ILogger logger,
            IEntityService<Client> clientsSyncService, IEntityService<Project> projectsSyncService,
            IEntityService<Task> tasksSyncService, ISoftDeleteableEntityService<TimeEntry> timeEntrySyncService,
            IEntityService<User> usersSyncService, IWebRequestExceptionParser exceptionParser,
            ILocalizationService localizationService, IEntitySyncManager<Department> departmentsSyncManager,
            IAnalyticsService analyticsService, IInternetStatusService internetStatusService,
            IClientSpecificParameters clientSpecificParameters)
        {
            _clientsSyncManager = clientsSyncManager;
            _projectsSyncManager = projectsSyncManager;
            _tasksSyncManager = tasksSyncManager;
            _usersSyncManager = usersSyncManager;
            _timeEntrySyncManager = timeEntrySyncManager;
            _accountSettingsSyncManager = accountSettingsSyncManager;
            _oDataClient = oDataClient;
            AccountSettingsService = accountSettingsService;
            _logger = logger;
            _clientsService = clientsSyncService;
            _projectsService = projectsSyncService;
            _tasksService = tasksSyncService;
            _timeEntriesService = timeEntrySyncService;
            _usersService = usersSyncService;
            _exceptionParser = exceptionParser;
            _localizationService = localizationService;
            _departmentsSyncManager = departmentsSyncManager;
            _analyticsService = analyticsService;
            _internetStatusService = internetStatusService;
            _clientSpecificParameters = clientSpecificParameters;
            _accountSettingsService = accountSettingsService;
        }

        /// <summary>
        /// Incremented by OnStartingNextStep each time a step starts and reset to 0 by
        /// PerformSynchronization; together with TotalSteps it yields the reported progress
        /// fraction.
        /// </summary>
        public int CurrentStep { get; set; }

        /// <summary>
        /// The setter is private, so only PerformSynchronization can take or release the flag.
        /// </summary>
        public bool Busy
        {
            get { return _busy; }
            private set { _busy = value; }
        }

        public bool AnyClientSideDataHasChangedSinceLastSynchronization
        {
            get
            {
                // Hidden time entries are included only while this flag is true, so local changes
                // to hidden entries also count; the flag is set back to false afterwards rather
                // than to its earlier value.
                _timeEntriesService.ShowHiddenEntities = true;
                var anyTimeEntriesChanged = _timeEntriesService.LoadAll(e => e.ChangedSinceLastSynchronization).Any();
                _timeEntriesService.ShowHiddenEntities = false;
                // The || chain stops at the first entity type with a pending change, so later
                // services are not queried once a change is found.
                return anyTimeEntriesChanged ||
                       _projectsService.LoadAll(e => e.ChangedSinceLastSynchronization).Any() ||
                       _tasksService.LoadAll(e => e.ChangedSinceLastSynchronization).Any() ||
                       _clientsService.LoadAll(e => e.ChangedSinceLastSynchronization).Any() ||
                       _usersService.LoadAll(e => e.ChangedSinceLastSynchronization).Any();
            }
        }

        /// <summary>
        /// Set by PerformSynchronization from its caller's step count (1 for key fetch, PIN upload
        /// and minimal sync, 12 for a full sync); zero turns progress reporting into a constant 0.
        /// </summary>
        public int TotalSteps { get; set; }
        /// <summary>
        /// Payload of OnSyncStepSuccessful: the localized text of the step that is starting and the
        /// overall progress fraction between 0 and 1.
        /// </summary>
        public class SynchronizationStepDescription
        {
            public string StepDescriptionText { get; set; }
            public float Progress { get; set; }
        }

        /// <summary>
        /// Raised once per PerformSynchronization, after the busy flag has been released, for
        /// success and failure alike.
        /// </summary>
        public event EventHandler<SynchronizationResult> OnSynchronizationFinished;
        public event EventHandler<SynchronizationStepDescription> OnSyncStepSuccessful;
        /// <summary>
        /// Carries progress within one step: 0 when the step starts, then whatever fractions the
        /// active entity sync manager reports.
        /// </summary>
        public event EventHandler<float> OnSyncStepProceededing;

        /// <summary>
        /// Signs in with a login and password, or with an API key typed into the login field,
        /// stores the resulting key, downloads and checks the account settings, and rolls back to
        /// the last good login if anything after fetching the key fails.
        /// </summary>
        public async Task<SynchronizationResult> GetApiKey(CancellationToken cancellationToken, string login,
            string password, string subdomain, bool withoutTransaction)
        {
            return await PerformSynchronization(
                async () =>
                {
                    // A previous key counts as valid only if it exists and the last login with it
                    // did not fail; only such a key is restored in the finally block below.
                    var accountSettingsBeforeSync = this.AccountSettingsService.Load();
                    var previousValidApiKey = (string)null;
                    if (!accountSettingsBeforeSync.LoginWithCurrentCredentialsHasFailed && accountSettingsBeforeSync.ApiKey != null)
                    {
                        previousValidApiKey = accountSettingsBeforeSync.ApiKey;
                    }

                    // first set the api key to null in case another sync is running in parallel:
                    // This way the other sync will throw a NoApiKey exception, which is catched silently by the synchronizer checker.
                    AccountSettingsService.Update(s => s.ApiKey = null);

                    // save the account settings of the old login in case Setting up the new account should fail:
                    var accountSettingsOfOldLogin = this.AccountSettingsService.LoadAsClonedObject();

                    // Stays false on every path except the successful end, so the finally block
                    // can tell success from exception or cancellation.
                    var apiKeyCouldBeFetched = false;
                    try
                    {
                        OnStartingNextStep(PortableResources.Checking_login_and_password);

                        // one should be able to login with the api key, because the api key can also be fetched via mail.
                        // Therefore try to login with the api key directly if the entered login seems to be an api key, otherwise use it as proper login
                        String apiKey = null;
                        // Text that passes the key checksum and is not an e-mail address is first
                        // tried as an API key; if the server rejects it, apiKey stays null and the
                        // normal login with password runs instead.
                        if (APIKeyHelper.HasValidChecksum(login) && !login.IsValidEmailAddress())
                        {
                            try
                            {
                                await _oDataClient.ValidateApiKey(login, cancellationToken);
                                apiKey = login;
                            }
                            catch (Exception)
                            {
                                // login should be used as account login
                                apiKey = null;
                            }
                        }
                        if(apiKey == null)
                        {
                            // fetch api key from server
                            apiKey = await _oDataClient.GetApiKey(login, password, subdomain, cancellationToken);
                        }

                        // Returning false makes PerformSynchronization throw "Operation
                        // Cancelled", and the finally block then puts back the previous valid key,
                        // because the key was nulled above.
                        if (cancellationToken.IsCancellationRequested)
                            return false;

                        // The password is cleared as soon as a key exists; from here on only the
                        // key is kept for later syncs.
                        AccountSettingsService.Update(s =>
                        {
                            s.ApiKey = apiKey;
                            s.Password = null;
                            s.LoginWithCurrentCredentialsHasFailed = false;
                        });

                        try
                        {
                            // make sure the login does not belong to another company:
                            var newAccountSettings = await _accountSettingsSyncManager.DownloadAsync(cancellationToken);
                            // Runs before the new account settings are stored; if the login
                            // belongs to another company the exception reaches the catch below and
                            // the old settings are put back.
                            ValidateNewAccountSettings(newAccountSettings);

                            AccountSettingsService.Update(s => s.DownloadTimeEntries = DownloadTimeEntriesByDefault);
                            await SyncAccountSettings(cancellationToken);
                        }
                        catch (Exception)
                        {
                            // Remove new login details and set the last known good login details again:
                            this.AccountSettingsService.Save(accountSettingsOfOldLogin);
                            throw;
                        }

                        apiKeyCouldBeFetched = true;
                        return true;
                    }
                    finally
                    {
                        // Runs on exceptions and on cancellation alike. Example: a working key
                        // exists, the user types a wrong password, GetApiKey throws, and the old
                        // key is reinstated so offline-capable syncs keep working.
                        if (!apiKeyCouldBeFetched && previousValidApiKey != null)
                        {
                            // When validating the login data was unsuccessfully,
                            // restore the last valid API Key, so that we can perform a sync with this API Key if we are offline.
                            AccountSettingsService.Update(s =>
                            {
                                s.ApiKey = previousValidApiKey;
                                s.LoginWithCurrentCredentialsHasFailed = false;
                            });
                        }
                    }
                }, "Fetching API Key", 1, withoutTransaction);
        }

        /// <summary>
        /// Called first in PerformSynchronization, before the busy check, so an offline device
        /// fails without ever taking the busy flag.
        /// </summary>
        private void AssertDeviceIsOnline()
        {
            if (!_internetStatusService.IsOnline)
                throw new Exception(PortableResources.You_device_appears_to_be_offline__Please_check_your_internet_connection_and_try_again_);
        }

        /// <summary>
        /// Rejects a login whose server-side company differs from the local one. A local CompanyID
        /// of 0 or less means no company is bound yet, so that check is skipped and any company is
        /// accepted.
        /// </summary>
        protected virtual void ValidateNewAccountSettings(APIEntities.AccountSetting serverSideSetting)
        {
            var localSetting = this.AccountSettingsService.Load();
            if (localSetting.CompanyID > 0)
            {
                if (localSetting.CompanyID != serverSideSetting.CompanyID)
                {
                    // different company financial account
                    throw new Exception(string.Format(PortableResources.This_login_and_password_are_correct__but_belong_to_the_wrong_company___0__instead_of__1__,
                        serverSideSetting.CompanyName, localSetting.CompanyName));
                }
            }

            // When the client-specific parameters carry an app-owner company, the server-side
            // company must equal it, even on a first login with no local company.
            if (_clientSpecificParameters is ISellaroClientSpecificParameters sellaroClientSpecificParameters)
            {
                // the login must belong to the account of the app owner:
                if (sellaroClientSpecificParameters.AppOwnerCompanyID != serverSideSetting.CompanyID)
                {
                    throw new Exception($"Die Zugangsdaten gehören zum falschen Firmenkonto ({serverSideSetting.CompanyName} statt {sellaroClientSpecificParameters.AppOwnerCompanyName})");
                }
            }
        }

        /// <summary>
        /// Sends a new terminal PIN for one user as a single-step operation; it still goes through
        /// the online check, busy flag and transaction handling of PerformSynchronization.
        /// </summary>
        public async Task<SynchronizationResult> UploadPin(int userID, string newPin,
            bool withoutTransaction)
        {
            return await PerformSynchronization(
                async () =>
                {
                    OnStartingNextStep(PortableResources.Uploading_Terminal_PIN);
                    await _oDataClient.SetTerminalPIN(userID, newPin);
                    return true;
                }, "Upload PIN for user " + userID, 1, withoutTransaction);
        }

        /// <summary>
        /// Chooses between a minimal sync that only uploads time entries and a full sync. A full
        /// sync downloads and uploads every entity type and repeats downloads until the server
        /// reports no further changes.
        /// </summary>
        public async Task<SynchronizationResult> Synchronize(CancellationToken cancellationToken = default(CancellationToken),
            bool withoutTransaction = false)
        {
            var accountSetting = AccountSettingsService.Load();

            // The minimal path is taken only when subclasses allow it, no force flag is set, the
            // clocks agreed, the last full sync ended under 10 minutes ago and no client, project,
            // task or user is new (negative ID) or locally changed. Example: last full sync 8
            // minutes ago and only time entries edited, so minimal; 11 minutes ago, so full.
            var minimalisticSyncCommand = MinimalisticSyncAllowed &&
                                          !accountSetting.ForceNonMinimalisticSyncOnNextSync &&
                                          !accountSetting.ForceAccountSettingsSyncOnNextFullSync &&
                                          !accountSetting.ForceMoreComprehensiveTimeEntryReSyncOnNextSync &&
                                          !accountSetting.ForceFullProjectsReSyncOnNextSync &&
                                          !accountSetting.ForceFullClientsReSyncOnNextSync &&
                                          !accountSetting.ForceFullUsersReSyncOnNextSync &&
                                          !accountSetting.ForceFullTasksReSyncOnNextSync &&
                                          !accountSetting.ForceSuccessfulSyncBeforeAppCanBeUsedForReports &&
                                          !accountSetting.ClientSideTimeWasDifferentFromServer &&
                                          accountSetting.LastClientSideSynchronizationTime >
                                          DateTimeProvider.Now.AddMinutes(-10) &&
                                          _clientsService.LoadFirstOrDefault(p =>
                                              p.ID < 0 || p.ChangedSinceLastSynchronization) == null &&
                                          _projectsService.LoadFirstOrDefault(p =>
                                              p.ID < 0 || p.ChangedSinceLastSynchronization) == null &&
                                          _tasksService.LoadFirstOrDefault(p =>
                                              p.ID < 0 || p.ChangedSinceLastSynchronization) == null &&
                                          _usersService.LoadFirstOrDefault(p =>
                                              p.ID < 0 || p.ChangedSinceLastSynchronization) == null;
            // SaveSyncResults is not called on this path, so LastClientSideSynchronizationTime is
            // not advanced and the 10-minute window keeps counting from the last full sync; after
            // it expires a full sync runs again.
            if (minimalisticSyncCommand)
            {
                //just run the clientsidechangeentities rather than a normal sync if no changes have been detected and less than 10 minutes since last sync
                return await PerformSynchronization(
                    async () =>
                    {
                        try
                        {
                            await UploadEntities(PortableResources.Uploading_time_entries, _timeEntrySyncManager,
                                cancellationToken);
                            // Sends deletions of time entries removed on this device, after the
                            // upload of changed ones.
                            await DeleteClientSideDeletedEntities(PortableResources.Uploading_time_entries,
                                _timeEntrySyncManager,
                                cancellationToken);
                        }
                        catch (Exception e)
                        {
                            _analyticsService.TrackError(e);
                            _logger.Debug("caught exception in MINIMUM sync action: " + e.Message);
                            throw;
                        }
                        return true;
                    }, "MIMIMUM SYNC RUN - JUST TIMEENTRY UPLOADS", 1, withoutTransaction);
            }
            else
            {
                return
                    await PerformSynchronization(
                        async () =>
                        {
                            try
                            {
                                // Whether time entries are downloaded at all in this run;
                                // DownloadEntities also checks the client-specific
                                // TimeEntriesAreDownloaded switch.
                                var withTimeEntryDownloads = accountSetting.DownloadTimeEntries ||
                                                             accountSetting.ForceMoreComprehensiveTimeEntryReSyncOnNextSync;

                                using (var timer = new ProfilingTimer("Init sync"))
                                {
                                    var accountSettingsBeforeSync = AccountSettingsService.LoadAsClonedObject();
                                    // On the first synchronization nothing local can have been
                                    // deleted on the server yet, so the server-side deletion and
                                    // purge steps below are skipped.
                                    var isFirstSynchronization = accountSettingsBeforeSync.NumSynchronizations == 0;
                                    // A key whose last login failed is not used; the user has to
                                    // sign in again through GetApiKey, which clears this flag.
                                    if (accountSettingsBeforeSync.LoginWithCurrentCredentialsHasFailed)
                                        throw new Exception(
                                            PortableResources.Invalid_API_key__Please_re_enter_your_login_and_password_);

                                    timer.Step("Downloading AccountSettings");
                                    // May come from the server or from local storage, depending on
                                    // the age and flags checked in SyncAccountSettings.
                                    var accountSettings = await SyncAccountSettings(cancellationToken);
                                    withTimeEntryDownloads |= accountSetting.ForceMoreComprehensiveTimeEntryReSyncOnNextSync;

                                    // The mandatory-upgrade flag comes from the settings just
                                    // synced and stops the run before any entity is transferred.
                                    if (accountSettings.MandatoryUpgrade)
                                        throw new Exception(
                                            PortableResources.This_app_is_too_old_and_must_be_updated_in_order_to_be_able_to_synchronize_withe_the_EvroTro_server_);

                                    timer.Step("Downloading ChangesDigest");
                                    // Asks the server what changed since the last successful
                                    // server time; the digest supplies per-type change counts,
                                    // totals, deleted time-entry IDs and the current server time.
                                    var changesDigest = await GetChangesDigest(accountSettings.LastSynchronizationTimeOnServer, cancellationToken);

                                    if (changesDigest == null)
                                    {
                                        throw new ApplicationException("Could not fetch changes digest");
                                    }

                                    // Only a local clock ahead of the server by more than 5
                                    // minutes sets the flag. Example: local clock 6 minutes ahead
                                    // gives +6, so true; 6 minutes behind gives -6, so false.
                                    // While true, the next sync cannot be minimal.
                                    AccountSettingsService.Update(s => s.ClientSideTimeWasDifferentFromServer = (DateTime.Now - changesDigest.CurrentServerTime).TotalMinutes > 5);
                                    var anyChangesSynchronized = false;
                                    timer.Step("Downloading Entities");
                                    // Downloads happen before any upload, so server-side changes
                                    // are stored locally first.
                                    anyChangesSynchronized |= await DownloadEntities(cancellationToken, changesDigest,
                                        accountSettings, withTimeEntryDownloads);

                                    if (!isFirstSynchronization)
                                    {
                                        timer.Step("Removing timeentry ServerSideEntities from DB");
                                        // Time entries are removed from an explicit list of
                                        // deleted IDs in the digest; the other entity types below
                                        // are checked against server-side totals instead.
                                        RemoveServerSideSideDeletedEntitiesFromDB(PortableResources.Purging_old_time_entries,
                                            _timeEntrySyncManager, changesDigest.DeletedTimeEntryIDs, cancellationToken);

                                        timer.Step("purging old timeentries from cache");
                                        // Purging runs only on the first full sync of a calendar
                                        // day, because the last client sync time lies before
                                        // today.
                                        if (accountSettings.LastClientSideSynchronizationTime < DateTimeProvider.Today)
                                        {
                                            //getting time entries by another device is no reason for unfinished time entries to disappear from this app
                                            await PurgeOldTimeEntries();
                                        }

                                        timer.Step("Removing Task ServerSideEntities from DB");
                                        // Passes the server's total task count, which the manager
                                        // compares with its local data to find deletions.
                                        await RemoveServerSideSideDeletedEntitiesFromDB(PortableResources.Purging_old_time_entries,
                                            _tasksSyncManager, changesDigest.TotalTasks, cancellationToken);

                                        timer.Step("Removing project ServerSideEntities from DB");
                                        await RemoveServerSideSideDeletedEntitiesFromDB(PortableResources.Purging_old_time_entries,
                                            _projectsSyncManager, changesDigest.TotalProjects, cancellationToken);

                                        timer.Step("Removing client ServerSideEntities from DB");
                                        await RemoveServerSideSideDeletedEntitiesFromDB(PortableResources.Purging_old_time_entries,
                                            _clientsSyncManager, changesDigest.TotalClients, cancellationToken);

                                        timer.Step("Removing users ServerSideEntities from DB");
                                        await RemoveServerSideSideDeletedEntitiesFromDB(PortableResources.Purging_old_time_entries,
                                            _usersSyncManager, changesDigest.TotalUsers, cancellationToken);
                                    }

                                    // Uploads run in the order clients, tasks, projects, time
                                    // entries; each returns how many entities were sent, and those
                                    // counts are subtracted from later digests.
                                    timer.Step("uploading clients");
                                    var clientsUploaded = await UploadEntities(PortableResources.Uploading_clients,
                                        _clientsSyncManager, cancellationToken);

                                    timer.Step("uploading tasks");
                                    var tasksUploaded = await UploadEntities(PortableResources.Uploading_tasks, _tasksSyncManager,
                                        cancellationToken);

                                    timer.Step("uploading projects");
                                    var projectsUploaded = await UploadEntities(PortableResources.Uploading_projects, _projectsSyncManager,
                                        cancellationToken);

                                    timer.Step("uploading timeentries");
                                    var timeEntriesUploaded = await UploadEntities(PortableResources.Uploading_time_entries,
                                        _timeEntrySyncManager, cancellationToken);

                                    timer.Step("deleting clientsidedeleted entities");
                                    // Deletions sent to the server count as time-entry uploads, so
                                    // they too are subtracted from the follow-up digest.
                                    timeEntriesUploaded += await DeleteClientSideDeletedEntities(PortableResources.Uploading_time_entries, _timeEntrySyncManager, cancellationToken);

                                    anyChangesSynchronized |=
                                        clientsUploaded > 0 || projectsUploaded > 0 || tasksUploaded > 0 || timeEntriesUploaded > 0;

                                    // Failed uploads leave LastSyncError set on entities; in that
                                    // case the account settings are requested again, which reaches
                                    // the server only under the conditions in SyncAccountSettings.
                                    if (GetTotalUploadErrors() > 0)
                                    {
                                        timer.Step("there were some upload errorrs, synching accountsettings");
                                        accountSettings = await SyncAccountSettings(cancellationToken);
                                    }

                                    // Starts at the first digest's server time and moves forward
                                    // with each follow-up digest, so the final value covers every
                                    // change already downloaded.
                                    var lastSynchronizationTimeOnServer = changesDigest.CurrentServerTime;
                                    //"Achieving" is required because the server is allowed to change entities that have
                                    //been uploaded by the client.
                                    while (anyChangesSynchronized)
                                    {
                                        timer.Step("Achieving total sync");
                                        var newChangesDigest = await GetChangesDigest(lastSynchronizationTimeOnServer,
                                            cancellationToken);
                                        // Removes this run's own uploads from the follow-up
                                        // counts. Example: 4 time entries uploaded and the digest
                                        // reports 4 changed, so 0 are requested; if it reports 5,
                                        // 1 is requested.
                                        newChangesDigest.ChangedClients -= clientsUploaded;
                                        newChangesDigest.ChangedProjects -= projectsUploaded;
                                        newChangesDigest.ChangedTasks -= tasksUploaded;
                                        newChangesDigest.ChangedTimeEntries -= timeEntriesUploaded;

                                        // The loop ends once a digest round downloads nothing; any
                                        // server-side change keeps it going for another round.
                                        anyChangesSynchronized = await DownloadEntities(cancellationToken, newChangesDigest,
                                            accountSettings,
                                            withTimeEntryDownloads);
                                        lastSynchronizationTimeOnServer = newChangesDigest.CurrentServerTime;
                                    }

                                    timer.Step("Saving sync results");
                                    // Persisted only after every step above has succeeded; on an
                                    // exception the stored server time stays unchanged, so the
                                    // next sync asks for the same changes again.
                                    SaveSyncResults(lastSynchronizationTimeOnServer);
                                }

                                // Written only after a successful full run; the exception path
                                // skips it.
                                ProfilingTimer.DumpGlobalLog(true);
                            }
                            catch (Exception e)
                            {
                                _analyticsService.TrackError(e);
                                _logger.Debug("caught exception in FULL sync action: " + e.Message);
                                _logger.Debug("Exception Stacktrace: " + e.StackTrace);
                                throw;
                            }

                            return true;
                        }, "COMPLETE SYNC RUN", 12, withoutTransaction);
            }
        }
        /// <summary>
        /// The cast fails with InvalidCastException if the injected time-entry service is not a
        /// TimeEntriesEntityService.
        /// </summary>
        private async System.Threading.Tasks.Task PurgeOldTimeEntries()
        {
            await ((TimeEntriesEntityService)_timeEntriesService).PurgeOldTimeEntries();
        }

        /// <summary>
        /// Subclasses can return false to force every Synchronize call down the full path.
        /// </summary>
        protected virtual bool MinimalisticSyncAllowed
        {
            get { return true; }
        }

        /// <summary>
        /// Downloads departments, clients, projects, tasks, users and, if enabled, time entries.
        /// Returns true when any manager reports downloaded entities; force flags it consumes are
        /// cleared both in storage and in the passed settings.
        /// </summary>
        private async Task<bool> DownloadEntities(CancellationToken cancellationToken, ChangesDigest changesDigest,
            AccountSetting accountSettings, bool withTimeEntryDownloads)
        {

            var anyChangesSynchronized = false;

            // Departments are fetched in full (from a fixed early date, up to 10000) whenever any
            // user changed or a full user resync is forced; otherwise a count of 0 is passed with
            // the last server time.
            anyChangesSynchronized |= await DownloadEntities(PortableResources.Downloading_departments, _departmentsSyncManager, cancellationToken,
                changesDigest.ChangedUsers > 0 || accountSettings.ForceFullUsersReSyncOnNextSync
                    ? new DateTime(2009, 1, 1)
                    : accountSettings.LastSynchronizationTimeOnServer,
                changesDigest.ChangedUsers > 0 || accountSettings.ForceFullUsersReSyncOnNextSync ? 10000 : 0);

            // A forced full client resync downloads from a fixed early date with a limit of
            // 100000; otherwise it asks for the digest's changed count since the last server time.
            // Above 3000 changes a "could take a few minutes" note is appended to the step text.
            anyChangesSynchronized |= await DownloadEntities(
                string.Format(PortableResources.Downloading_clients, changesDigest.ChangedClients) +
                (changesDigest.ChangedClients > 3000
                    ? Environment.NewLine + PortableResources.This_step_could_take_a_few_minutes_
                    : ""),
                _clientsSyncManager, cancellationToken,
                accountSettings.ForceFullClientsReSyncOnNextSync
                    ? new DateTime(2009, 1, 1)
                    : accountSettings.LastSynchronizationTimeOnServer,
                accountSettings.ForceFullClientsReSyncOnNextSync ? 100000 : changesDigest.ChangedClients);

            anyChangesSynchronized |= await DownloadEntities(
                string.Format(PortableResources.Downloading_projects, changesDigest.ChangedProjects) +
                (changesDigest.ChangedProjects > 3000
                    ? Environment.NewLine + PortableResources.This_step_could_take_a_few_minutes_
                    : ""), _projectsSyncManager,
                cancellationToken,
                accountSettings.ForceFullProjectsReSyncOnNextSync
                    ? new DateTime(2009, 1, 1)
                    : accountSettings.LastSynchronizationTimeOnServer,
                accountSettings.ForceFullProjectsReSyncOnNextSync ? 100000 : changesDigest.ChangedProjects);

            anyChangesSynchronized |= await DownloadEntities(
                string.Format(PortableResources.Downloading_tasks, changesDigest.ChangedTasks) +
                (changesDigest.ChangedTasks > 3000 ? Environment.NewLine + PortableResources.This_step_could_take_a_few_minutes_ : ""),
                _tasksSyncManager, cancellationToken,
                accountSettings.ForceFullTasksReSyncOnNextSync
                    ? new DateTime(2009, 1, 1)
                    : accountSettings.LastSynchronizationTimeOnServer,
                accountSettings.ForceFullTasksReSyncOnNextSync ? 100000 : changesDigest.ChangedTasks);

            // The in-memory copy is cleared too, because the same settings object is passed to
            // later rounds of the loop in Synchronize, which would otherwise repeat the full
            // downloads.
            if (accountSettings.ForceFullClientsReSyncOnNextSync || accountSettings.ForceFullProjectsReSyncOnNextSync || accountSettings.ForceFullTasksReSyncOnNextSync)
            {
                // Make sure that these fields are removed again:
                _accountSettingsService.Update(s => s.ForceFullClientsReSyncOnNextSync = s.ForceFullProjectsReSyncOnNextSync = s.ForceFullTasksReSyncOnNextSync = false);
                accountSettings.ForceFullClientsReSyncOnNextSync = accountSettings.ForceFullProjectsReSyncOnNextSync = accountSettings.ForceFullTasksReSyncOnNextSync = false;
            }

            // Users use a lower threshold (more than 50) for the long-step note and a limit of
            // 10000 when a full resync is forced.
            anyChangesSynchronized |= await DownloadEntities(
                string.Format(PortableResources.Downloading_users, changesDigest.ChangedUsers) +
                (changesDigest.ChangedUsers > 50 ? Environment.NewLine + PortableResources.This_step_could_take_a_few_minutes_ : ""),
                _usersSyncManager, cancellationToken,
                accountSettings.ForceFullUsersReSyncOnNextSync
                    ? new DateTime(2009, 1, 1)
                    : accountSettings.LastSynchronizationTimeOnServer,
                accountSettings.ForceFullUsersReSyncOnNextSync ? 10000 : changesDigest.ChangedUsers);

            if (accountSettings.ForceFullUsersReSyncOnNextSync)
            {
                // Make sure that this field is removed again:
                _accountSettingsService.Update(s => s.ForceFullUsersReSyncOnNextSync = false);
                accountSettings.ForceFullUsersReSyncOnNextSync = false;
            }


            // Time entries are downloaded only if the client-specific switch allows it and either
            // downloads are enabled or a more comprehensive resync is forced.
            if (_clientSpecificParameters.TimeEntriesAreDownloaded)
            {
                if (withTimeEntryDownloads || accountSettings.ForceMoreComprehensiveTimeEntryReSyncOnNextSync)
                {
                    // Step text: over 5000 changed entries adds the one-time long-download note,
                    // over 1000 the shorter note, otherwise nothing. The count is 1000 when forced
                    // or when the history size and the changed count are both 0; otherwise it is
                    // the changed count.
                    anyChangesSynchronized |= await DownloadEntities(
                        PortableResources.Downloading_time_entries
                        + (changesDigest.ChangedTimeEntries > 1000
                            ? changesDigest.ChangedTimeEntries > 5000
                                ? Environment.NewLine +
                                  PortableResources
                                      .This_step_must_only_be_performed_once__but_it_will_take_several_minutes__A_Wifi_connection_is_recommended_to_to_the_high_amount_of_data_in_your_account_
                                : Environment.NewLine + PortableResources.This_step_could_take_a_few_minutes_
                            : ""
                        ),
                        _timeEntrySyncManager, cancellationToken,
                        accountSettings.LastSynchronizationTimeOnServer,
                        (accountSettings.TimeEntryHistorySizeDays == 0 &&
                         changesDigest.ChangedTimeEntries == 0) ||
                        accountSettings.ForceMoreComprehensiveTimeEntryReSyncOnNextSync ? 1000 : changesDigest.ChangedTimeEntries);


                    // Cleared after the first download so later loop rounds in Synchronize fall
                    // back to the digest's changed count.
                    accountSettings.ForceMoreComprehensiveTimeEntryReSyncOnNextSync = false;
                    _accountSettingsService.Update(s => s.ForceMoreComprehensiveTimeEntryReSyncOnNextSync = false);
                }
            }

            return anyChangesSynchronized;
        }

        /// <summary>
        /// Each call also advances the step counter, so every follow-up digest in Synchronize moves
        /// the progress bar.
        /// </summary>
        private async Task<ChangesDigest> GetChangesDigest(DateTime lastSynchronizationTimeOnServer,
            CancellationToken cancellationToken)
        {
            OnStartingNextStep(PortableResources.Looking_for_server_side_changes);


            var changesDigest =
                (ChangesDigest) await _oDataClient.GetChangesDigest(lastSynchronizationTimeOnServer, cancellationToken);

            // The lambda is passed to the logger, so serializing the digest to JSON depends on the
            // logger evaluating it.
            _logger.Debug(() => "Changes digest downloaded: " + changesDigest.ToJson());

            return changesDigest;
        }

        /// <summary>
        /// Returns the stored settings unless they are older than 30 minutes, a settings sync is
        /// forced or an upgrade is flagged; only then is the server asked. Example: last client
        /// sync 45 minutes ago, so server; 20 minutes ago with no flags, so local.
        /// </summary>
        protected virtual async Task<AccountSetting> SyncAccountSettings(
            CancellationToken cancellationToken)
        {
            OnStartingNextStep(PortableResources.Starting_Synchronization);

            var accountSettings = AccountSettingsService.Load();
            if (accountSettings.LastClientSideSynchronizationTime <
                DateTimeProvider.Now.AddMinutes(-30) ||
                accountSettings.ForceAccountSettingsSyncOnNextFullSync ||
                accountSettings.MandatoryUpgrade)
            {
                accountSettings =
                    await _accountSettingsSyncManager.SynchronizeAsync(cancellationToken);
            }

            // Runs on both paths, so the UI language follows the current settings even when no
            // server call was made.
            _localizationService.AutoSetLanguage();
            _logger.Debug(() => "User ID after AccountSettings sync: " + accountSettings.UserID);

            return accountSettings;
        }

        /// <summary>
        /// Records a completed full sync: clears the one-shot force flags, stores the server time
        /// to use as the next digest start and counts the synchronization.
        /// </summary>
        private void SaveSyncResults(DateTime lastSynchronizationTimeOnServer)
        {
            OnStartingNextStep(PortableResources.Finishing_synchronization);
            _accountSettingsService.Update(accountSettings =>
            {
                accountSettings.ForceSuccessfulSyncBeforeAppCanBeUsedForReports = false;
                accountSettings.ForceNonMinimalisticSyncOnNextSync = false;
                accountSettings.LastSynchronizationTimeOnServer = lastSynchronizationTimeOnServer;
                accountSettings.LastClientSideSynchronizationTime = DateTimeProvider.Now;
                accountSettings.NumSynchronizations++;
                accountSettings.ForceAccountSettingsSyncOnNextFullSync = false;
                accountSettings.ForceMoreComprehensiveTimeEntryReSyncOnNextSync = false;

                //make sure that consequent syncs only download new entities and entity changes
                accountSettings.LastFullSyncWithoutAnyErrorsServerTime = GetTotalUploadErrors() == 0 ? (DateTime?)lastSynchronizationTimeOnServer : accountSettings.LastFullSyncWithoutAnyErrorsServerTime;
            });
        }

        /// <summary>
        /// Returns the number of entities the manager reports as uploaded; Synchronize uses these
        /// counts to adjust follow-up digests.
        /// </summary>
        private async Task<int> UploadEntities<T>(string stepDescription,
            IEntitySyncManager<T> entitySyncManager, CancellationToken cancellationToken)
        {
            PrepareSyncStep(stepDescription, entitySyncManager, cancellationToken);
            var uploadedEntities = await entitySyncManager.UploadAsync(cancellationToken);
            FinishSyncStep(entitySyncManager);
            return uploadedEntities;
        }
        /// <summary>
        /// Only for time entries; the count it returns is added to the time-entry upload count in
        /// Synchronize.
        /// </summary>
        private async Task<int> DeleteClientSideDeletedEntities(string stepDescription,
           IEntitySyncManager<TimeEntry> entitySyncManager, CancellationToken cancellationToken)
        {
            PrepareSyncStep(stepDescription, entitySyncManager, cancellationToken);
            var result = await entitySyncManager.DeleteClientSideDeletedEntitiesAsync(cancellationToken);
            FinishSyncStep(entitySyncManager);
            return result;
        }

        /// <summary>
        /// Returns whether the manager stored any downloaded entity; the limit and start time are
        /// chosen by the caller from the digest and force flags.
        /// </summary>
        private async Task<bool> DownloadEntities<T>(string stepDescription,
            IEntitySyncManager<T> entitySyncManager, CancellationToken cancellationToken,
            DateTime lastSynchronizationTimeOnServer, int numServerSideChangedEntities)
        {
            PrepareSyncStep(stepDescription, entitySyncManager, cancellationToken);
            var enititiesWereDownloaded =
                await entitySyncManager.DownloadAsync(numServerSideChangedEntities,
                    lastSynchronizationTimeOnServer, cancellationToken);
            FinishSyncStep(entitySyncManager);
            return enititiesWereDownloaded;
        }

        /// <summary>
        /// This overload checks local entities against the server-side total for the type.
        /// </summary>
        private async System.Threading.Tasks.Task RemoveServerSideSideDeletedEntitiesFromDB<T>(string stepDescription,
            IEntitySyncManager<T> entitySyncManager, int totalEntitiesOnServerSide,
            CancellationToken cancellationToken)
        {
            PrepareSyncStep(stepDescription, entitySyncManager, cancellationToken);
            await entitySyncManager.DeleteServerSideDeletedEntities(totalEntitiesOnServerSide, cancellationToken);
            FinishSyncStep(entitySyncManager);
        }

        /// <summary>
        /// This overload takes the digest's deleted-ID string, is synchronous, and is used for time
        /// entries only.
        /// </summary>
        private void RemoveServerSideSideDeletedEntitiesFromDB<T>(string stepDescription,
            IEntitySyncManager<T> entitySyncManager, string serverSideDeletedEntityIds,
            CancellationToken cancellationToken)
        {
            PrepareSyncStep(stepDescription, entitySyncManager, cancellationToken);
            entitySyncManager.DeleteServerSideDeletedEntities(serverSideDeletedEntityIds, cancellationToken);
            FinishSyncStep(entitySyncManager);
        }

        /// <summary>
        /// Removes the relay added in PrepareSyncStep, so a manager that is reused for another step
        /// does not report progress twice.
        /// </summary>
        private void FinishSyncStep<T>(IEntitySyncManager<T> entitySyncManager)
        {
            entitySyncManager.OnSyncStepProceededing -= EntitySyncManagerOnOnSyncStepProceededing;
        }

        /// <summary>
        /// Forwards a manager's progress as this manager's OnSyncStepProceededing event, with this
        /// object as sender.
        /// </summary>
        private void EntitySyncManagerOnOnSyncStepProceededing(object sender, float f)
        {
            OnSyncStepProceededing?.Invoke(this, f);
        }

        /// <summary>
        /// Shared start of every entity step: resets sub-progress to 0, aborts with
        /// OperationCanceledException if cancellation was requested, announces the step and
        /// subscribes to the manager's progress.
        /// </summary>
        private void PrepareSyncStep<T>(string stepDescription, IEntitySyncManager<T> entitySyncManager, CancellationToken cancellationToken)
        {
            OnSyncStepProceededing?.Invoke(this, 0);
            cancellationToken.ThrowIfCancellationRequested();
            OnStartingNextStep(stepDescription);
            entitySyncManager.OnSyncStepProceededing += EntitySyncManagerOnOnSyncStepProceededing;
        }

        /// <summary>
        /// Wraps every public operation: checks connectivity, takes the busy flag, runs the action
        /// with or without a transaction, builds a success or failure result, releases the flag,
        /// raises OnSynchronizationFinished and logs the outcome. Exceptions never leave this
        /// method.
        /// </summary>
        private async Task<SynchronizationResult> PerformSynchronization(Func<Task<bool>> syncAction,
            string syncActionDescription, int totalSteps, bool withoutTransaction)
        {
            using (new ProfilingTimer("PerformSynchronization"))
            {
                TotalSteps = totalSteps;
                CurrentStep = 0;
                syncActionDescription = syncActionDescription.ToUpper();
                _logger.Debug(() => "-------- DomainSyncManager: STARTING " + syncActionDescription + " ------------");
                SynchronizationResult result = null;
                var synchronizationSeconds = 0.0;
                // Lets the finally block tell whether this call took the flag; when the "already
                // busy" exception is thrown it stays false, so the running operation keeps its
                // flag.
                var busyAcquired = false;
                try
                {
                    AssertDeviceIsOnline();
                    if (Busy)
                        throw new Exception("Syncmanager already busy");

                    Busy = true;
                    busyAcquired = true;
                    var syncStartTime = DateTimeProvider.Now;

                    var syncActionSucceeded = true;
                    // By default the whole action runs inside the time-entry service's
                    // transaction; the result is written from inside the callback because
                    // RunInTransaction returns no value.
                    if (withoutTransaction)
                    {
                        syncActionSucceeded = await syncAction();
                    }
                    else
                    {
                        await _timeEntriesService.RunInTransaction(async () =>
                        {
                            syncActionSucceeded = await syncAction();
                        });
                    }

                    // A false return, as GetApiKey gives on cancellation, becomes an exception
                    // with the message "Operation Cancelled", which the analytics check below
                    // recognizes.
                    if (!syncActionSucceeded)
                        throw new Exception("Operation Cancelled");

                    synchronizationSeconds = (DateTimeProvider.Now - syncStartTime).TotalSeconds;
                    // The number of new non-fatal errors is passed as 0; the result's upload-error
                    // counts come from a fresh query of local entities.
                    result = BuildSuccessfulSynchronizationResult(0, syncStartTime);
                }
                catch (Exception e)
                {
                    _logger.Debug(() => "Caught synchronization exception occurred: " + e.GetInnermostException().Message);
                    result = BuildFailedSynchronizationResult(e);
                }
                finally
                {
                    if (busyAcquired)
                        Busy = false;
                }

                // Raised after Busy was set back to false, so a handler can start another
                // synchronization.
                OnSynchronizationFinished?.Invoke(this, result);
                _logger.Debug(() =>
                    string.Format("-------- DomainSyncManager: FINISHED {0} IN {1:N2} SECONDS------------",
                        syncActionDescription, synchronizationSeconds));
                // The Cancelled result type, produced when the device is offline, has no case here
                // and is returned without extra logging.
                switch (result.ResultType)
                {
                    case DomainSynchronizationResultType.Success:
                        _logger.Debug(() => "-------- Synchronization successful, no errors occurred. ------------");
                        break;
                    case DomainSynchronizationResultType.SuccessWithWarnings:
                        _logger.Debug(() =>
                            "-------- Synchronization completed with errors, total errors: " +
                            result.TotalUploadErrors + ", new errors: " + result.NumNewUploadErrors +
                            " ------------");
                        break;
                    case DomainSynchronizationResultType.Failed:
                        // User cancellations and the "Operation Cancelled" message are left out of
                        // error tracking; only other failures are reported.
                        if (!result.SyncWasCancelled && result.ErrorMessage != "Operation Cancelled")
                        {
                            _analyticsService.TrackError(new Exception("Synchronization failed"),
                                new Dictionary<string, string>()
                                {
                                    {"ErrorMessage", result.ErrorMessage}
                                });
                        }
                        _logger.Debug(() => "-------- Synchronization failed: " + result.SynchronizationMessage + ".  ------------");
                        break;
                }

                return result;
            }
        }

        /// <summary>
        /// Progress is computed with the step count before it is incremented and capped at 1.
        /// Example: TotalSteps 1 gives 0/1 = 0 on the first call, 1/1 = 1 on the second, and 2/1
        /// capped to 1 on the third.
        /// </summary>
        private void OnStartingNextStep(string stepDescriptionText)
        {
            OnSyncStepSuccessful?.Invoke(this,
                new SynchronizationStepDescription()
                {
                    Progress = Math.Min(1, TotalSteps != 0 ? CurrentStep++ / (float) TotalSteps : 0),
                    StepDescriptionText = stepDescriptionText
                });
        }

        /// <summary>
        /// Stores the error count and clears the stored error message and failed-login flag, then
        /// builds a result whose type shows whether any entity still has an upload error.
        /// </summary>
        private SynchronizationResult BuildSuccessfulSynchronizationResult(int numNewNonFatalErrors, DateTime syncStartTime)
        {
            var totalUploadErrors = GetTotalUploadErrors();
            var timeEntryErrors = GetTimeEntryUploadErrors();

            var previousAccountSetting = _accountSettingsService.Load();
            // The "all errors solved" event fires only when the previous run recorded errors and
            // this run counts none.
            if (previousAccountSetting.NumResourcesWithSyncErrors > 0 && totalUploadErrors == 0)
            {
                _analyticsService.TrackEvent("All Nonfatal Sync Errors Solved");
            }

            AccountSettingsService.Update(s =>
            {
                s.LoginWithCurrentCredentialsHasFailed = false;
                s.LastSynchronizationErrorMessage = null;
                s.NumResourcesWithSyncErrors = totalUploadErrors;
            });

            // This analytics event is sent only when upload errors remain.
            if (totalUploadErrors > 0)
                _analyticsService.TrackEvent(totalUploadErrors > 0 ? "SyncFullySucceeded" : "SyncPartiallySucceeded",
                    new Dictionary<string, string>()
                    {
                        {"SyncDuration (ms)", ((int) (DateTimeProvider.Now - syncStartTime).TotalMilliseconds).ToString()},
                        {"NumNewUploadErrors", numNewNonFatalErrors.ToString()},
                        {"NumSynchronizations", previousAccountSetting.NumSynchronizations.ToString()}
                    });

            return new SynchronizationResult()
            {
                NumNewUploadErrors = numNewNonFatalErrors,
                SynchronizationMessage = PortableResources.Synchronisation_abgeschlossen__Synchronisationsdauer__,
                TotalUploadErrors = totalUploadErrors,
                TimeEntryUploadErrors = timeEntryErrors,
                ResultType = totalUploadErrors > 0
                    ? DomainSynchronizationResultType.SuccessWithWarnings
                    : DomainSynchronizationResultType.Success
            };
        }

        /// <summary>
        /// Turns an exception into a failed or cancelled result, checking in order: offline device,
        /// OData web request error, inner WebException, OperationCanceledException, then any other
        /// exception.
        /// </summary>
        private SynchronizationResult BuildFailedSynchronizationResult(Exception exception)
        {
            // Being offline wins over the exception type: the result is Cancelled with the offline
            // message whatever actually failed.
            if (!_internetStatusService.IsOnline)
            {
                return new SynchronizationResult()
                {
                    ResultType = DomainSynchronizationResultType.Cancelled,
                    SynchronizationMessage = PortableResources.Synchronisation_fehlgeschlagen__ + " : " +
                                             PortableResources.You_do_not_seem_to_be_online__Please_check_your_internet_connection_and_try_again_,
                    NumNewUploadErrors = 0,
                    TotalUploadErrors = GetTotalUploadErrors()
                };
            }

            if (exception is Simple.OData.Client.WebRequestException webRequestException)
            {
                var exceptionSummary = _exceptionParser.Parse(webRequestException);
                _logger.Debug(
                    () => $"WebRequestException occurred during synchronization. Code: {webRequestException.Code} Url: {webRequestException.RequestUri}, Response: {webRequestException.Response}");

                // On 401 or 403 the stored credentials are marked as failed unless the server
                // error code is one of the three excluded codes; a separate code marks that a
                // subdomain is required.
                if (webRequestException.Code == HttpStatusCode.Unauthorized ||
                    webRequestException.Code == HttpStatusCode.Forbidden)
                {
                    if (exceptionSummary.ELVIFENErrorCode != (int)ELVIFENErrorCode.ApiKeyUnknown &&
                        exceptionSummary.ELVIFENErrorCode != (int)ELVIFENErrorCode.CustomerAccountDisabled &&
                        exceptionSummary.ELVIFENErrorCode != (int)ELVIFENErrorCode.InvalidApiKey)
                    {
                        AccountSettingsService.Update(s => s.LoginWithCurrentCredentialsHasFailed = true);
                    }
                    if (exceptionSummary.ELVIFENErrorCode == (int)ELVIFENErrorCode.SubdomainRequired)
                    {
                        AccountSettingsService.Update(s => s.SubdomainRequired = true);
                    }
                }

                // The parsed server message is preferred; if it is empty, the innermost
                // exception's message is used instead.
                var errorMessage = exceptionSummary.ErrorMessage.IsNothing()
                    ? webRequestException.GetInnermostException().Message
                    : exceptionSummary.ErrorMessage;

                // Persisted so the last failure reason survives until a later successful sync
                // clears it in BuildSuccessfulSynchronizationResult.
                AccountSettingsService.Update(s => s.LastSynchronizationErrorMessage = errorMessage);

                _analyticsService.TrackEvent("SyncFailed",
                    new Dictionary<string, string>()
                    {
                        {
                            "ExceptionType",
                            exception.GetInnermostException().ToString()
                        },
                        {"Message", exception.GetInnermostException().Message}
                    });

                return new SynchronizationResult()
                {
                    ResultType = DomainSynchronizationResultType.Failed,
                    SynchronizationMessage = PortableResources.Synchronisation_fehlgeschlagen__ + ": " + errorMessage,
                    ErrorMessage = errorMessage,
                    NumNewUploadErrors = 0,
                    TotalUploadErrors = GetTotalUploadErrors()
                };
            }

            // Network-level failures are found by looking at the innermost exception, so a wrapped
            // WebException is matched too.
            if (exception.GetInnermostException() is WebException webException)
            {
                return new SynchronizationResult()
                {
                    ResultType = DomainSynchronizationResultType.Failed,
                    SynchronizationMessage = PortableResources.Synchronisation_fehlgeschlagen__ + ": " +
                                             String.Format(PortableResources.The_EvroTro_Server_could_not_be_reached___0___,
                                                 webException.GetInnermostException().Message),
                    NumNewUploadErrors = 0,
                    ErrorMessage = webException.GetInnermostException().Message,
                    TotalUploadErrors = GetTotalUploadErrors()
                };
            }

            if (exception is OperationCanceledException operationCanceledException)
            {
                var resultOfCancellation = new SynchronizationResult()
                {
                    ResultType = DomainSynchronizationResultType.Failed,
                };
                // The token tells a user cancellation from a request that timed out: an
                // uncancelled token is treated as a possible HTTP timeout.
                resultOfCancellation.SyncWasCancelled = operationCanceledException.CancellationToken.IsCancellationRequested;
                resultOfCancellation.ErrorMessage = operationCanceledException.CancellationToken.IsCancellationRequested ? "Operation Cancelled" : "Possible HTTP Request Timeout";
                // For a timeout with no stored API key the lockout-after-too-many-logins message
                // is shown; with a key present the server-unreachable message is shown; a user
                // cancellation has no message.
                resultOfCancellation.SynchronizationMessage = operationCanceledException.CancellationToken.IsCancellationRequested ? null : AccountSettingsService.Load().ApiKey.IsNothing()
                    ? PortableResources.It_seems_like__you_have_entered_the_wrong_login_and___or_password_for_too_many_times_and_were_temporarily_locked_out_from_the_EvroTro_server__Please_wait_for_at_least_one_hour_and_try_again_
                    : PortableResources.The_EvroTro_server_could_not_be_reached__Please_check_your_internet_connection_and_try_again_;

                return resultOfCancellation;
            }

            // Every other exception, including the "Operation Cancelled" one thrown by
            // PerformSynchronization, ends here, and its innermost message becomes the error
            // message.
            _logger.Debug(() => $"{exception.GetType()}Exception occurred during synchronization: {exception.Message}");

            return new SynchronizationResult()
            {
                ResultType = DomainSynchronizationResultType.Failed,
                NumNewUploadErrors = 0,
                TotalUploadErrors = GetTotalUploadErrors(),
                SynchronizationMessage = PortableResources.Synchronisation_fehlgeschlagen__ + " : " +
                                         exception.GetInnermostException().Message,
                ErrorMessage = exception.GetInnermostException().Message
            };
        }

        /// <summary>
        /// Counts local clients, projects, tasks, users and time entries whose LastSyncError is
        /// set; this is the value stored as NumResourcesWithSyncErrors.
        /// </summary>
        private int GetTotalUploadErrors()
        {
            var unsynchronizedClients = _clientsService.LoadAll(e => e.LastSyncError != null).Count();
            var unsynchronizedProjects = _projectsService.LoadAll(e => e.LastSyncError != null).Count();
            var unsynchronizedTasks = _tasksService.LoadAll(e => e.LastSyncError != null).Count();
            var unsynchronizedUsers = _usersService.LoadAll(e => e.LastSyncError != null).Count();
            var unsynchronizedTimeEntries = _timeEntriesService.LoadAll(e => e.LastSyncError != null).Count();
            var totalUnsynchronizedEntities = unsynchronizedClients + unsynchronizedProjects + unsynchronizedTasks +
                                              unsynchronizedUsers + unsynchronizedTimeEntries;
            return totalUnsynchronizedEntities;
        }

        /// <summary>
        /// Time-entry part of the same count, reported separately in the successful result.
        /// </summary>
        private int GetTimeEntryUploadErrors()
        {
            var unsynchronizedTimeEntries = _timeEntriesService.LoadAll(e => e.LastSyncError != null).Count();
            return unsynchronizedTimeEntries;
        }
    }
}
