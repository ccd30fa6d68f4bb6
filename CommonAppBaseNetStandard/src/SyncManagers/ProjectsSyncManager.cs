/*
 * Synchronizes projects between the local store and the server, supplying the project-specific
 * hooks that the deactivatable-entity sync base calls. When an upload fails with a duplicate-name
 * conflict, the local project takes over the server project's ID and client. When an upload is
 * forbidden for a project that already exists on the server, local edits are discarded and the
 * user is alerted. Downloads are filtered by last change time, and the window widens when the
 * account settings request a full project resync. Before a downloaded project is saved, its client
 * is fetched if missing locally; if saving still fails, a full client resync is scheduled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Enums;
using CommonAppBaseNetStandard.Extensions;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.Synchronization;
using CommonAppBaseNetStandard.UI;
using Simple.OData.Client;

namespace CommonAppBaseNetStandard.SyncManagers
{
    public class ProjectsSyncManager : DeactivatableEntitySyncManagerBase<Project>
    {
        private IEntityService<TimeEntry> _timeEntriesService;
        private readonly IEntityService<Client> _clientsService;
        private readonly IApiCollectionProxy<Client> _clientsProxy;
        private readonly IBackgroundThreadService _backgroundThreadService;
        private readonly IMyUserDialogs _userDialogs;
        private readonly IEntityService<Project> _projectsService;
        private readonly IAnalyticsService _analyticsService;
        private readonly IAccountSettingsService<AccountSetting> _accountSettingsService;

        /// <summary>
        /// The base receives entityService, timeEntryEntityService and projectEntityService, while
        /// this class keeps the separately passed timeEntriesService, projectsService and
        /// clientsService. Which instance a call uses therefore depends on whether it goes through
        /// EntityService or through these fields.
        /// </summary>
        public ProjectsSyncManager(IApiCollectionProxy<Project> proxy, IEntityService<Project> entityService,
            IWebRequestExceptionParser exceptionParser, ILogger logger, IEntityService<TimeEntry> timeEntriesService,
            IEntityService<TimeEntry> timeEntryEntityService,
            IEntityService<Project> projectEntityService, IEntityService<Client> clientsService,
            IAnalyticsService analyticsService, IAccountSettingsService<AccountSetting> accountSettingsService,
            IEntityService<Project> projectsService,
            IApiCollectionProxy<Client> clientsProxy,
            IBackgroundThreadService backgroundThreadService, IMyUserDialogs userDialogs) :
            base(proxy, entityService, exceptionParser, logger, timeEntryEntityService, projectEntityService,
                accountSettingsService)
        {
            _timeEntriesService = timeEntriesService;
            _clientsService = clientsService;
            _analyticsService = analyticsService;
            _accountSettingsService = accountSettingsService;
            _projectsService = projectsService;
            _clientsProxy = clientsProxy;
            _backgroundThreadService = backgroundThreadService;
            _userDialogs = userDialogs;
        }

        /// <summary>
        /// Renames the client-side project only when both names match ignoring case, so it no
        /// longer collides; for example, server "Alpha" and local "ALPHA" leave the local project
        /// named "uniqueName" plus 10 random characters. Any other pair throws, because there is no
        /// name conflict to resolve. A null Name on either side throws NullReferenceException from
        /// ToLower.
        /// </summary>
        protected override void ResolveConflictByUsingRandomDataForClientSideEntity(Project entityChangedOnServerSide,
            Project conflictingClientSideEntity)
        {
            if (entityChangedOnServerSide.Name.ToLower() == conflictingClientSideEntity.Name.ToLower())
            {
                conflictingClientSideEntity.Name = "uniqueName" + Randomizer.GetRandomString(10);
                return;
            }

            throw new Exception(
                "could not find any conflict between server and client side user in ResolveConflictByUsingRandomDataForProjectSideEntity.");
        }

        /// <summary>
        /// Returns true when the conflict has been handled here and false to leave it unresolved.
        /// Any exception raised while handling it is tracked and logged, and the method then
        /// returns false instead of propagating it.
        /// </summary>
        protected override async Task<bool> HandleEntityUploadConflict(WebRequestException webRequestException,
            Project entity)
        {
            try
            {
                // A duplicate is recognized only when the exception message is "Conflict" and the
                // response body contains the duplicate-resource marker string; both must hold.
                if (webRequestException.Message == "Conflict" &&
                    webRequestException.Response.Contains(
                        "ELVIFENDuplicateResourceError")) //duplicate project name
                {
                    // The server-side name is trimmed but the local name is not, so a local name
                    // with surrounding spaces finds no match and the method ends with false. The
                    // query ignores cancellation.
                    var loadServerSideProjectByName =
                        await Proxy.LoadAllAsync(c => c.Name.Trim() == entity.Name, CancellationToken.None);
                    var entityFromServerSide = loadServerSideProjectByName.Item1.FirstOrDefault();
                    if (entityFromServerSide != null)
                    {
                        // Re-keys the local record to the server's ID, so that later syncs update
                        // the existing server project instead of trying to create another one.
                        await EntityService.UpdateEntityIDAsync(entity, entityFromServerSide.ID);
                        // The record is reloaded under the server ID before its ClientID is
                        // copied, and the reloaded instance replaces the local variable, so
                        // MarkAsSynched below acts on it.
                        if (entityFromServerSide.ClientID != entity.ClientID)
                        {
                            entity = EntityService.Load(entityFromServerSide.ID);
                            entity.ClientID = entityFromServerSide.ClientID;
                            await EntityService.UpdateAsync(entity);
                        }

                        MarkAsSynched(entity);
                        return true;
                    }
                }
                else if (webRequestException.Message == "Forbidden" && entity.ExistsOnServer)
                {
                    try
                    {
                        DiscardClientSideChanges(CancellationToken.None, entity);
                        _backgroundThreadService.RunOnUIThread(() =>
                            _userDialogs.AlertAsync(
                                string.Format(
                                    PortableResources
                                        .Die_Änderungen_am_Projekt__0__wurden_Rückgängig_gemacht__da_diese_nicht_auf_den_EvroTro_server_übertragen_werden_konnten___1____Bitte_nehmen_Sie_die_Änderungen_an_diesem_Projekt_direkt_über_die_EvroTro_Webseite_vor_,
                                    entity.Name, webRequestException.GetInnermostException().Message)));
                        return true;
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
            }
            catch (Exception exception)
            {
                _analyticsService.TrackError(exception);
                _logger.Error("ReplaceConflictingClientSideEntityWithDataFromServerSide failed for project " +
                              entity.Name + " " + exception.Message);
            }

            return false;
        }

        /// <summary>
        /// The filter requires a change since lastSyncTime (any change when a full resync is
        /// forced) and that the project is either active or, if inactive, changed within the
        /// window. For example, an inactive project changed 100 days ago is skipped in a normal
        /// sync but included in a forced one. The count is passed through unchanged.
        /// </summary>
        protected override async Task<Tuple<System.Linq.Expressions.Expression<Func<Project, bool>>, int>>
            CreateDownloadFilterPredicate(int numServerSideChangedEntities, DateTime lastSyncTime,
                CancellationToken cancellationToken)
        {
            // The flag is read once per call and captured in the expression as a fixed value.
            var forceFullProjectsReSyncOnNextSync =
                _accountSettingsService.Load().ForceFullProjectsReSyncOnNextSync;
            var nDaysAgo =
                DateTimeProvider.Today.AddDays(forceFullProjectsReSyncOnNextSync
                    ? -1100
                    : -90); //in case we are in desperate search mode, we search the last 3 years. Otherwise we search back for 3 months in order to avoid missing a nearly finished time entry created on a different device.
            return new Tuple<System.Linq.Expressions.Expression<Func<Project, bool>>, int>(
                p => (p.LastChangeTime >= lastSyncTime || forceFullProjectsReSyncOnNextSync) &&
                     (p.Active || p.LastChangeTime > nDaysAgo), numServerSideChangedEntities);
        }

        /// <summary>
        /// Before a downloaded project is saved, any client it references that is absent locally is
        /// loaded from the server and inserted without validation, so the reference resolves.
        /// Projects with no ClientID are left alone, and errors from the proxy propagate.
        /// </summary>
        protected override async System.Threading.Tasks.Task CheckAndFixPrerequisitesForSavingEntityAsync(Project entity,
            CancellationToken cancellationToken)
        {
            if (entity.ClientID != null)
            {
                if (!_clientsService.Exists(entity.ClientID.Value))
                {
                    var client = await _clientsProxy.LoadAsync(entity.ClientID.Value, cancellationToken);
                    _clientsService.AddWithoutValidation(client);
                }
            }
        }

        /// <summary>
        /// Called after saving a project locally has failed. If the project's client is missing
        /// locally, the next sync is flagged to resync all clients, and an error is tracked with
        /// the client and project IDs. The error reuses the exception type nested in
        /// TimeEntriesSyncManager.
        /// </summary>
        protected override void AnalyzeAndReportCauseForFailingToSaveEntityOnClientSide(Project entity)
        {
            if (entity.ClientID != null)
            {
                if (!_clientsService.Exists(entity.ClientID.Value))
                {
                    _accountSettingsService.Update(s => s.ForceFullClientsReSyncOnNextSync = true);
                    _analyticsService.TrackError(new TimeEntriesSyncManager.ProjectIsImissingOnClientSideException(),
                        new Dictionary<string, string>()
                        {
                            {"Project.ClientID", entity.ClientID.ToString()}, {"ProjectID", entity.ID.ToString()},
                            {"FullResyncScheduled", "true"}
                        });
                }
            }
        }
    }
}
