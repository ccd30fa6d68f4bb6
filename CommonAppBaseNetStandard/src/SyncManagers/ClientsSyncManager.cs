/*
 * Synchronizes clients between the local store and the server, on top of the generic entity sync
 * base. ClientsSyncManager handles client-specific upload conflicts, renames clashing local
 * clients and builds the download filter. DeactivatableEntitySyncManagerBase, which clients
 * inherit, removes local entities that no longer exist on the server. If a removed entity is still
 * referenced by time entries that are not yet uploaded, it is only flagged Deleted and those
 * entries get a sync error. Conflict handling reuses the shared Proxy and EntityService from the
 * base. The download filter reads the account setting's project resync flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Extensions;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.Interfaces;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.Synchronization;
using CommonAppBaseNetStandard.UI;
using Simple.OData.Client;
using AccountSetting = CommonAppBaseNetStandard.DataObjects.AccountSetting;

namespace CommonAppBaseNetStandard.SyncManagers
{
    /// <summary>
    /// Client sync manager; the base classes supply proxy access, entity storage and the overall
    /// sync flow.
    /// </summary>
    public class ClientsSyncManager : DeactivatableEntitySyncManagerBase<Client>
    {
        private readonly CommonAppBaseNetStandard.BusinessLayer.IEntityService<Client> _clientsService;
        private readonly CommonAppBaseNetStandard.BusinessLayer.IAccountSettingsService<AccountSetting> _accountSettingsService;
        private readonly CommonAppBaseNetStandard.MiscServices.IAnalyticsService _analyticsService;
        /// <summary>
        /// Used to show the discard alert on the UI thread from the sync's background context.
        /// </summary>
        private readonly CommonAppBaseNetStandard.UI.IBackgroundThreadService _backgroundThreadService;
        private readonly CommonAppBaseNetStandard.UI.IMyUserDialogs _userDialogs;

        /// <summary>
        /// The base receives entityService; the separately passed clientsEntityService is kept as
        /// _clientsService. accountSettingsService goes both to the base and into a field here, for
        /// the download filter.
        /// </summary>
        public ClientsSyncManager(IApiCollectionProxy<Client> proxy,
            CommonAppBaseNetStandard.BusinessLayer.IEntityService<Client> entityService, 
            IWebRequestExceptionParser exceptionParser,
            CommonAppBaseNetStandard.MiscServices.ILogger logger,
            CommonAppBaseNetStandard.BusinessLayer.IEntityService<Project> projectsService, 
            CommonAppBaseNetStandard.BusinessLayer.IEntityService<TimeEntry> timeEntryEntityService, 
            CommonAppBaseNetStandard.BusinessLayer.IEntityService<Project> projectEntityService, 
            CommonAppBaseNetStandard.BusinessLayer.IAccountSettingsService<AccountSetting> accountSettingsService,
            CommonAppBaseNetStandard.BusinessLayer.IEntityService<Client> clientsEntityService, 
            CommonAppBaseNetStandard.MiscServices.IAnalyticsService analyticsService, 
            CommonAppBaseNetStandard.UI.IBackgroundThreadService backgroundThreadService,
            CommonAppBaseNetStandard.UI.IMyUserDialogs userDialogs) : base(proxy, entityService, exceptionParser, logger, timeEntryEntityService, projectEntityService, accountSettingsService)
        {
            _clientsService = clientsEntityService;
            _accountSettingsService = accountSettingsService;
            _analyticsService = analyticsService;
            _backgroundThreadService = backgroundThreadService;
            _userDialogs = userDialogs;
        }

        /// <summary>
        /// Returns true when the conflict was resolved here and false otherwise. A duplicate-name
        /// conflict adopts the server client's ID. A Forbidden response for a client the server
        /// already knows discards the local edits. Any other case, or a failure while resolving,
        /// yields false.
        /// </summary>
        protected override async Task<bool> HandleEntityUploadConflict(WebRequestException webRequestException, Client entity)
        {
            try
            {
                // The duplicate case is recognised by the exception message "Conflict" together
                // with the LMTDuplicateResourceError marker in the response body.
                if (webRequestException.Message == "Conflict" && webRequestException.Response.Contains("LMTDuplicateResourceError"))
                {
                    // Looks for a server client whose trimmed name equals the local name and takes
                    // the first match. Item1 of the returned tuple holds the loaded clients. If
                    // nothing matches, execution falls through to return false.
                    var clientsOnServerSideWithSameNameAsOfLocalClient =
                        (await Proxy.LoadAllAsync(c => c.Name.Trim() == entity.Name, CancellationToken.None)).Item1.
                            FirstOrDefault();
                    if (clientsOnServerSideWithSameNameAsOfLocalClient != null)
                    {
                        // Re-keying the local client to the server ID and marking it synched makes
                        // the local record stand for the existing server client, so no second copy
                        // is uploaded.
                        await EntityService.UpdateEntityIDAsync(entity, clientsOnServerSideWithSameNameAsOfLocalClient.ID);
                        MarkAsSynched(entity);
                        return true;
                    }
                }
                else if (webRequestException.Message == "Forbidden" && entity.ExistsOnServer)
                {                    
                    try
                    {
                        DiscardClientSideChanges(CancellationToken.None, entity);
                        // The alert is scheduled on the UI thread and not awaited. It is formatted
                        // with the client name as {0} and the innermost exception's message as
                        // {1}.
                        _backgroundThreadService.RunOnUIThread(() => _userDialogs.AlertAsync(String.Format(PortableResources.Die_Änderungen_am_Kunden__0__wurden_Rückgängig_gemacht__da_diese_nicht_auf_den_LogMyTime_server_übertragen_werden_konnten___1____Bitte_nehmen_Sie_die_Änderungen_an_diesem_Kunden_direkt_über_die_LogMyTime_Webseite_vor_, entity.Name, webRequestException.GetInnermostException().Message)));
                        return true;
                    }
                    catch (Exception)
                    {
                        // A failure while discarding reports the conflict as unresolved without
                        // logging, unlike the outer catch.
                        return false;
                    }
                }
            }
            catch (Exception exceptionInReplacing)
            {
                _analyticsService.TrackError(exceptionInReplacing);
                _logger.Error("ReplaceConflictingClientSideEntityWithDataFromServerSide failed for client " + entity.Name + " " + exceptionInReplacing.Message);
            }

            return false;
        }

        /// <summary>
        /// Renames the local client only when both names match case-insensitively. For example,
        /// server "Acme" and local "ACME" give the local client "uniqueName" followed by 10 random
        /// characters. Names that differ raise an exception.
        /// </summary>
        protected override void ResolveConflictByUsingRandomDataForClientSideEntity(Client entityChangedOnServerSide, Client conflictingClientSideEntity)
        {
            if (entityChangedOnServerSide.Name.ToLower() == conflictingClientSideEntity.Name.ToLower())
            {
                conflictingClientSideEntity.Name = "uniqueName" + Randomizer.GetRandomString(10);
            }
            else
            {
                throw new Exception("could not find any conflict between server and client side user in ResolveConflictByUsingRandomDataForClientSideEntity.");
            }
        }

        /// <summary>
        /// Builds the download filter and passes numServerSideChangedEntities through unchanged. A
        /// client is included if it changed at or after lastSyncTime, or on every client when the
        /// project full-resync flag is set. It must also be active or changed within the window:
        /// 1100 days when forced, 90 otherwise. Example without the flag: an active client changed
        /// after the last sync is included, while an inactive one last changed 120 days ago is not.
        /// </summary>
        protected override async Task<Tuple<System.Linq.Expressions.Expression<Func<Client, bool>>, int>> CreateDownloadFilterPredicate(int numServerSideChangedEntities, DateTime lastSyncTime,
            CancellationToken cancellationToken)
        {
            var accountSetting = _accountSettingsService.Load();

            var forceFullProjectsReSyncOnNextSync = accountSetting.ForceFullProjectsReSyncOnNextSync;

            var today = DateTimeProvider.Today;
            var nDaysAgo = today.AddDays(forceFullProjectsReSyncOnNextSync ? -1100 : -90);
            return  new Tuple<System.Linq.Expressions.Expression<Func<Client, bool>>, int>(p =>
                (p.LastChangeTime >= lastSyncTime || forceFullProjectsReSyncOnNextSync)
                && ( p.Active || p.LastChangeTime > nDaysAgo), numServerSideChangedEntities);
        }
    }

    /// <summary>
    /// Base for entities that can be deactivated and are referenced by time entries. It adds
    /// removal of entities that the server no longer has.
    /// </summary>
    public abstract class DeactivatableEntitySyncManagerBase<TEntityType> : EntitySyncManagerBase<TEntityType> where TEntityType : class, CommonAppBaseNetStandard.DataLayer.IDataObject, CommonAppBaseNetStandard.DataLayer.IDeactivatableDataObject, IDataObjectReferencedByTimeEntries
    {
        protected readonly CommonAppBaseNetStandard.BusinessLayer.IEntityService<TimeEntry> _timeEntryEntityService;
        private readonly CommonAppBaseNetStandard.BusinessLayer.IEntityService<Project> _projectEntityService;
        
        protected DeactivatableEntitySyncManagerBase(IApiCollectionProxy<TEntityType> proxy,
            CommonAppBaseNetStandard.BusinessLayer.IEntityService<TEntityType> entityService, IWebRequestExceptionParser exceptionParser, CommonAppBaseNetStandard.MiscServices.ILogger logger,
            CommonAppBaseNetStandard.BusinessLayer.IEntityService<TimeEntry> timeEntryEntityService, CommonAppBaseNetStandard.BusinessLayer.IEntityService<Project> projectEntityService,
            CommonAppBaseNetStandard.BusinessLayer.IAccountSettingsService<AccountSetting> accountSettingsService)  : base(proxy, entityService, exceptionParser, logger, accountSettingsService)
        {
            _timeEntryEntityService = timeEntryEntityService;
            _projectEntityService = projectEntityService;
        }

        /// <summary>
        /// Compares the number of local entities with positive IDs (those already on the server) to
        /// the server's active total. Only when the local count is higher are all server IDs
        /// fetched page by page. For example, 12 local against 10 on the server triggers the fetch,
        /// while 10 against 10 skips it and returns false.
        /// </summary>
        public override async Task<bool> DeleteServerSideDeletedEntities(int totalActiveEntitiesOnServerSide, CancellationToken cancellationToken)
        {
            var anyServerSideDeletesDone = false;

            var clientSideEntitiesWhichAreAlsoOnServerSide = EntityService.LoadAll(e => e.ID > 0).ToList();

            if (clientSideEntitiesWhichAreAlsoOnServerSide.Count > totalActiveEntitiesOnServerSide)
            {
                var serverSideEntityIds = new List<int>();

                int? skip = 0;
                do
                {
                    // Each call returns a page of IDs and the next skip value; a null skip ends
                    // the loop.
                    var entityIdsAndSkipValue = await Proxy.LoadIdsAsync(e=>true, cancellationToken, skip.Value);
                    serverSideEntityIds.AddRange(entityIdsAndSkipValue.Item1);
                    skip = entityIdsAndSkipValue.Item2;
                }
                while (skip != null);

                // Except keeps local IDs absent from the server list, each at most once.
                var entityIdsOnlyOnClientSide = clientSideEntitiesWhichAreAlsoOnServerSide.Select(e => e.ID).Except(serverSideEntityIds);

                foreach (var entityIdOnlyOnClientSide in entityIdsOnlyOnClientSide)
                {
                    var entityOnlyOnClientSide = EntityService.Load(entityIdOnlyOnClientSide);
                    
                    // Time entries count as locally changed when they are not deleted and either
                    // still need uploading or have a negative, local-only ID.
                    var referencingTimeEntriesWhichAreLocallyChanged = entityOnlyOnClientSide.GetReferencingTimeEntries(_timeEntryEntityService, _projectEntityService).Where(t => !t.Deleted && (t.MustBeUploaded || t.ID < 0)).ToList();
                    if (referencingTimeEntriesWhichAreLocallyChanged.Any())
                    {
                        foreach (var timeEntryWhichIsLocallyChanged in referencingTimeEntriesWhichAreLocallyChanged)
                        {
                            timeEntryWhichIsLocallyChanged.LastSyncError = entityOnlyOnClientSide.CallToActionWhenDeletingTheEntryAndTimeEntriesAreStillReferencingIt;
                            timeEntryWhichIsLocallyChanged.LastSyncErrorTime = DateTimeProvider.Now;
                            _timeEntryEntityService.UpdateWithoutValidation(timeEntryWhichIsLocallyChanged);
                        }                   
                        
                        // Flagging the entity as Deleted keeps it stored, so the flagged time
                        // entries still resolve it while they carry the sync error.
                        entityOnlyOnClientSide.Deleted = true;
                        EntityService.UpdateWithoutValidation(entityOnlyOnClientSide);
                    }
                    else
                    {
                        EntityService.CascadeDelete(entityIdOnlyOnClientSide);
                    }
                }

                // Set whenever the ID comparison ran, even if no ID was found only on the client
                // side.
                anyServerSideDeletesDone = true;
            }

            return anyServerSideDeletesDone;
        }
    }
}
