namespace CommonAppBaseNetStandard.SyncManagers
{
    using CommonAppBaseNetStandard.BusinessLayer;
    using CommonAppBaseNetStandard.DataObjects;
    using CommonAppBaseNetStandard.Enums;
    using CommonAppBaseNetStandard.Helpers;
    using CommonAppBaseNetStandard.MiscServices;
    using CommonAppBaseNetStandard.Synchronization;
    using CommonAppBaseNetStandard.UI;
    using Simple.OData.Client;
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using System.Threading;
    using System.Threading.Tasks;
    using Task = System.Threading.Tasks.Task;

    /// <summary>
    /// responsible for synchronization of users.
    /// </summary>
    public class UsersSyncManager : DeactivatableEntitySyncManagerBase<User>
    {
        /// <summary>
        /// reference to the oData client.
        /// </summary>
        private readonly ILMTODataClient _odataClient;

        /// <summary>
        /// an object containing client specific parameters.
        /// </summary>
        private readonly IClientSpecificParameters _clientSpecificParameters;

        /// <summary>
        /// reference to the account settings service.
        /// </summary>
        private readonly IAccountSettingsService<AccountSetting> _accountSettingsService;

        /// <summary>
        /// reference to the departments entity service.
        /// </summary>
        private readonly IEntityService<Department> _departmentsService;

        /// <summary>
        /// reference to the analytics service.
        /// </summary>
        private readonly IAnalyticsService _analyticsService;

        /// <summary>
        /// reference to the departments proxy.
        /// </summary>
        private readonly IApiCollectionProxy<Department> _departmentsProxy;

        /// <summary>
        /// Initializes a new instance of the <see cref="UsersSyncManager"/> class.
        /// </summary>
        /// <param name="odataClient">the OData client.</param>
        /// <param name="proxy">the server proxy.</param>
        /// <param name="entityService">the entity service.</param>
        /// <param name="exceptionParser">a helper for parsing web request exceptions.</param>
        /// <param name="clientSpecificParameters">additional client specific parameters.</param>
        /// <param name="logger">the logger.</param>
        /// <param name="accountSettingsService">a service for account settings specific stuff.</param>
        /// <param name="timeEntryEntityService">the time entry entity service.</param>
        /// <param name="projectEntityService">the project entity service.</param>
        /// <param name="departmentsService">the department entity service.</param>
        /// <param name="analyticsService">the analytics service.</param>
        /// <param name="departmentsProxy">the departments proxy.</param>
        public UsersSyncManager(ILMTODataClient odataClient, IApiCollectionProxy<User> proxy, IEntityService<User> entityService, IWebRequestExceptionParser exceptionParser, IClientSpecificParameters clientSpecificParameters, ILogger logger, IAccountSettingsService<AccountSetting> accountSettingsService, IEntityService<TimeEntry> timeEntryEntityService, IEntityService<Project> projectEntityService, IEntityService<Department> departmentsService, IAnalyticsService analyticsService, IApiCollectionProxy<Department> departmentsProxy)
            : base(proxy, entityService, exceptionParser, logger, timeEntryEntityService, projectEntityService, accountSettingsService)
        {
            _odataClient = odataClient;
            _clientSpecificParameters = clientSpecificParameters;
            _accountSettingsService = accountSettingsService;
            _departmentsService = departmentsService;
            _analyticsService = analyticsService;
            _departmentsProxy = departmentsProxy;
        }

        /// <summary>
        /// resolves the conflict that occured by changing the user input on the client end to some random data.
        /// </summary>
        /// <param name="entityChangedOnServerSide">the entity that was changed on the server side.</param>
        /// <param name="conflictingClientSideEntity">the entity that was conflicting with the server data.</param>
        protected override void ResolveConflictByUsingRandomDataForClientSideEntity(User entityChangedOnServerSide, User conflictingClientSideEntity)
        {
            // Email is compared ignoring case and wins over Pin, so a user colliding on both only
            // gets a new email. Both Email values, and both Pin values when reached, must be
            // non-null.
            if (entityChangedOnServerSide.Email.ToLower() == conflictingClientSideEntity.Email.ToLower())
            {
                // Ten random characters after a fixed prefix give the client user a distinct
                // email, so it no longer clashes with the server user.
                conflictingClientSideEntity.Email = "uniqueid" + Randomizer.GetRandomString(10) + "@evrotro.example";
            }
            else if (entityChangedOnServerSide.Pin.ToLower() == conflictingClientSideEntity.Pin.ToLower())
            {
                conflictingClientSideEntity.Pin = "uniquepin" + Randomizer.GetRandomString(10) + "@evrotro.example";
            }
            else
            {
                // Neither email nor pin matches, so this method has nothing to rewrite and the
                // caller gets an exception.
                throw new Exception("could not find any conflict between server and client side user in ResolveConflictByUsingRandomDataForClientSideEntity.");
            }
        }

        /// <summary>
        /// checks and fixes the prerequisites for saving the given entitiy.
        /// </summary>
        /// <param name="entity">the entity that is subject to the check.</param>
        /// <param name="cancellationToken">the cancellation token.</param>
        /// <returns>the task.</returns>
        protected override async Task CheckAndFixPrerequisitesForSavingEntityAsync(User entity, CancellationToken cancellationToken)
        {
            // Only users that reference a department need that department stored locally before
            // they are saved.
            if (entity.DepartmentID.HasValue)
            {
                if (!_departmentsService.Exists(entity.DepartmentID.Value))
                {
                    // A department missing locally is fetched from the server by its id and stored
                    // as loaded, so the user's reference resolves when it is saved.
                    var department = await _departmentsProxy.LoadAsync(entity.DepartmentID.Value, cancellationToken);
                    _departmentsService.AddWithoutValidation(department);
                }
            }
        }

        /// <summary>
        /// creates the download filter predicate for the download phase.
        /// </summary>
        /// <param name="numEntitiesToDownload">the number of entities to download.</param>
        /// <param name="lastSyncTime">the last sync time</param>
        /// <param name="cancellationToken">the cancellation token.</param>
        /// <returns>a tuple containing the generated expression as well as the number of entities to download.</returns>
        protected override async Task<Tuple<Expression<Func<User, bool>>, int>> CreateDownloadFilterPredicate(int numEntitiesToDownload, DateTime lastSyncTime, CancellationToken cancellationToken)
        {
            // The flag read below is set by
            // AnalyzeAndReportCauseForFailingToSaveEntityOnClientSide after a user could not be
            // saved for lack of its department.
            var accountSetting = _accountSettingsService.LoadAsClonedObject();

            if (accountSetting.ForceFullUsersReSyncOnNextSync)
            {
                // Passing 1 Jan 2000 instead of the real last sync time widens the base filter to
                // every user changed since then, which amounts to a full re-download.
                return await base.CreateDownloadFilterPredicate(numEntitiesToDownload, new DateTime(2000, 1, 1), cancellationToken);
            }
            else
            {
                // The flag is false in this branch, so the filter reduces to users changed at or
                // after lastSyncTime; the count passes through unchanged.
                var rawfilter = new Tuple<Expression<Func<User, bool>>, int>(p => p.LastChangeTime >= lastSyncTime || accountSetting.ForceFullUsersReSyncOnNextSync, numEntitiesToDownload);
                return rawfilter;
            }
        }

        /// <summary>
        /// augments the given changed entity.
        /// </summary>
        /// <param name="changedEntity">the changed entity.</param>
        /// <returns>the task.</returns>
        protected override async Task AugmentChangedEntity(User changedEntity)
        {
            // One extra request per changed user, and only for multi-user apps whose head asks for
            // terminal PINs. Otherwise Pin keeps the downloaded value.
            if (_accountSettingsService.Load().MultiUserAppAuthenticationMethod != MultiUserAppAuthenticationMethods.SingleUserApp && _clientSpecificParameters.DownloadUserTerminalPINs)
            {
                changedEntity.Pin = await _odataClient.GetTerminalPIN(changedEntity.ID);
            }
        }

        /// <summary>
        /// gets a value indicating whether entities must be augment for synchronization in this very entity sync mechanism.
        /// </summary>
        protected override bool EntitiesMustBeAugmented
        {
            // Always true, so AugmentChangedEntity runs for every changed user.
            get
            {
                return true;
            }
        }

        /// <summary>
        /// analyzes and reports the cause for failing to save the entity on client side.
        /// </summary>
        /// <param name="entity">the entity that could not be saved.</param>
        protected override void AnalyzeAndReportCauseForFailingToSaveEntityOnClientSide(User entity)
        {
            // Only a missing department is analysed; any other save failure is not reported here.
            if (entity.DepartmentID.HasValue)
            {
                if (!_departmentsService.Exists(entity.DepartmentID.Value))
                {
                    // The next user download then starts from the 2000 baseline, so every user is
                    // fetched again along with its department.
                    _accountSettingsService.Update(s =>
                    {
                        s.ForceFullUsersReSyncOnNextSync = true;
                    });

                    // Reuses the exception type of the time entries sync manager. The properties
                    // record the department, the user and that a full resync was scheduled.
                    _analyticsService.TrackError(new TimeEntriesSyncManager.DepartmentIsImissingOnClientSideException(), new Dictionary<string, string>()
                    {
                        { "User.DepartmentID", entity.DepartmentID.ToString() },
                        { "UserID", entity.ID.ToString() },
                        { "FullResyncScheduled", "true" }
                    });
                }
            }
        }
    }
}
