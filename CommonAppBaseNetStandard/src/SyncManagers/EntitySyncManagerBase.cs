/*
 * Keeps one entity type in step between a local entity store (EntityService) and a server
 * collection (Proxy). DownloadAsync pages through server entities changed since the last sync and
 * writes them locally, either by one bulk insert on a first sync or entity by entity with
 * duplicate resolution. UploadAsync first pushes changed entities with positive IDs, then adds new
 * entities with negative IDs and adopts the IDs the server assigns. Both set ShowHiddenEntities
 * for their whole run and reset it in a finally block. Progress and cancellation go through
 * ReportProgress, and subclasses change behaviour by overriding the virtual hooks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Extensions;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.Model;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.Synchronization;
using Simple.OData.Client;

namespace CommonAppBaseNetStandard.SyncManagers
{
    /// <summary>
    /// Base for per-type sync managers; a subclass must supply the conflict resolution for
    /// NaturalId clashes and may override the virtual hooks that filter, augment, check or handle
    /// errors.
    /// </summary>
    public abstract class EntitySyncManagerBase<TEntityType> : IEntitySyncManager<TEntityType> where TEntityType : class, IDataObject
    {
        protected IEntityService<TEntityType> EntityService;
        protected IWebRequestExceptionParser ExceptionParser;
        /// <summary>
        /// Server-side collection used to page downloads and to add, update and load single
        /// entities.
        /// </summary>
        protected IApiCollectionProxy<TEntityType> Proxy;
        /// <summary>
        /// Read once per downloaded batch to see whether this is the first synchronization, which
        /// enables the bulk insert.
        /// </summary>
        private readonly IAccountSettingsService<AccountSetting> _accountSettingsService;
        protected readonly ILogger _logger;

        /// <summary>
        /// Called during download when a server entity clashes with a local entity that already has
        /// a positive ID; the implementation must change the local entity's data, which the caller
        /// then saves with UpdateWithoutValidation.
        /// </summary>
        protected abstract void ResolveConflictByUsingRandomDataForClientSideEntity(TEntityType entityChangedOnServerSide, TEntityType conflictingClientSideEntity);

        protected EntitySyncManagerBase(IApiCollectionProxy<TEntityType> proxy, IEntityService<TEntityType> entityService, IWebRequestExceptionParser exceptionParser, ILogger logger, IAccountSettingsService<AccountSetting> accountSettingsService)
        {
            Proxy = proxy;
            EntityService = entityService;
            ExceptionParser = exceptionParser;
            _logger = logger;
            _accountSettingsService = accountSettingsService;
        }

        /// <summary>
        /// Returns true once any entity has been stored locally; with numServerSideChangedEntities
        /// of zero or less nothing is loaded and the result is false.
        /// </summary>
        public virtual async Task<bool> DownloadAsync(int numServerSideChangedEntities, DateTime lastSyncTime, CancellationToken cancellationToken)
        {
            bool anyChangesSynchronized = false;
            // Lookups and duplicate searches below must also see hidden entities; the finally
            // block turns this off again even when a batch throws.
            EntityService.ShowHiddenEntities = true;
            try
            {
                if (numServerSideChangedEntities > 0)
                {
                    // Subclasses may narrow the filter and change the expected count, which is
                    // only used for progress reporting.
                    var tuple = await CreateDownloadFilterPredicate(numServerSideChangedEntities, lastSyncTime, cancellationToken);
                    Expression<Func<TEntityType, bool>> downloadFilterPredicate = tuple.Item1;
                    int entitiesToDownload = tuple.Item2;

                    // Evaluated once before the first batch, so if the store was empty at the
                    // start, duplicate checks stay skipped for every later batch too.
                    bool anyEntitiesInDbBeforeSynchronization = EntityService.LoadFirstOrDefault(e => true) != null;
                    _logger.Debug(() => $"DownloadAsync: Downloading a total of {entitiesToDownload} {typeof(TEntityType)} entities");
                    int numDownloaded = 0;
                    ReportProgress(0, cancellationToken);
                    // Starts at 0 for the first page; the loop repeats while the proxy returns a
                    // non-null next skip token.
                    int? skipToken = 0;
                    do
                    {
                        var downloadedEntities = await Proxy.LoadAllAsync(downloadFilterPredicate, cancellationToken, skipToken.Value);
                        skipToken = downloadedEntities.Item2;
                        _logger.Debug($"There are {downloadedEntities.Item1.Count()} changed entities that have been downloaded from the server and must be added to db.");
                        // When the bulk insert is skipped or throws, the same batch goes through
                        // the per-entity path below.
                        bool bulkInsertionSucceeded = false;
                        //do a bulk insert on the first sync where we can be assured that there aren't any duplicates
                        if (_accountSettingsService.Load().NumSynchronizations == 0 &&
                            !EntitiesMustBeAugmented)
                        {
                            try
                            {
                                EntityService.AddAllWithoutAddEventsAndWithoutValidation(downloadedEntities.Item1);
                                bulkInsertionSucceeded = true;
                                anyChangesSynchronized = true;
                                _logger.Debug($"Bulk insertion of {downloadedEntities.Item1.Count()} of {typeof(TEntityType)} entities succeeded.");
                            }
                            catch (Exception)
                            {
                                _logger.Debug($"Bulk insertion of {downloadedEntities.Item1.Count()} of {typeof(TEntityType)} entities failed.");
                            }
                        }
                        if (!bulkInsertionSucceeded)
                        {
                            foreach (var entityChangedOnServerSide in downloadedEntities.Item1)
                            {
                                await AugmentChangedEntity(entityChangedOnServerSide);
                                MarkAsSynched(entityChangedOnServerSide);
                                // iterate and resolve duplicate entities (duplicates w.r.t. their NaturalId)
                                if (anyEntitiesInDbBeforeSynchronization)
                                {
                                    //note: the query conditions must be rechecked because they may have changed by updating an entity within this loop!
                                    IEnumerable<TEntityType> duplicateEntities = EntityService.FindDuplicates(entityChangedOnServerSide);
                                    foreach (TEntityType duplicateEntity in duplicateEntities)
                                    {
                                        // A negative ID marks an entity created locally and not
                                        // yet uploaded; giving it the server ID lets the ID lookup
                                        // below find it and update it instead of adding a second
                                        // copy.
                                        if (duplicateEntity.ID < 0)
                                        {
                                            await EntityService.UpdateEntityIDAsync(duplicateEntity, entityChangedOnServerSide.ID);
                                        }
                                        else
                                        {
                                            //it's an entity with a conflicting NaturalID.
                                            ResolveConflictByUsingRandomDataForClientSideEntity(entityChangedOnServerSide, duplicateEntity);
                                            // The clashing local entity keeps its ID and is saved
                                            // with the altered data so it no longer duplicates the
                                            // server entity.
                                            EntityService.UpdateWithoutValidation(duplicateEntity);
                                        }
                                    }
                                }
                                bool existingEntityUpdated = false;
                                if (anyEntitiesInDbBeforeSynchronization || !bulkInsertionSucceeded)
                                {
                                    // The ID lookup runs after duplicate handling, so an entity
                                    // whose ID was just replaced is found here.
                                    TEntityType existingEntity = EntityService.LoadFirstOrDefault(t => t.ID == entityChangedOnServerSide.ID);

                                    if (existingEntity != null)
                                    {
                                        // A local soft delete survives the download: the server
                                        // copy is flagged Deleted before it overwrites the local
                                        // row.
                                        if (existingEntity is ISoftDeleteableEntity oldSoftDeletableEntity &&
                                            oldSoftDeletableEntity.Deleted)
                                        {
                                            ((ISoftDeleteableEntity)entityChangedOnServerSide).Deleted = true;
                                        }
                                        // ID may not be null because we've just loaded it
                                        // after updating, the the last-modified-field must be identical to the one from the json entity coming from the server-side OData service
                                        EntityService.UpdateWithoutValidation(entityChangedOnServerSide);
                                        existingEntityUpdated = true;
                                    }
                                }
                                // No local row with this ID exists, so the entity is added after
                                // the subclass has had a chance to prepare what saving it
                                // requires.
                                if (!existingEntityUpdated)
                                {
                                    //no entity with such Id yet
                                    await CheckAndFixPrerequisitesForSavingEntityAsync(entityChangedOnServerSide, cancellationToken);
                                    try
                                    {
                                        EntityService.AddWithoutValidation(entityChangedOnServerSide);
                                    }
                                    catch (Exception)
                                    {
                                        // The subclass may log why saving failed; the exception is
                                        // then rethrown and ends the whole download.
                                        AnalyzeAndReportCauseForFailingToSaveEntityOnClientSide(entityChangedOnServerSide);
                                        throw;
                                    }
                                }
                                anyChangesSynchronized = true;
                                numDownloaded++;
                                // Throttles progress to about 30 reports; for example with 300
                                // entities, 300 / 30 = 10, so every tenth entity reports, while 30
                                // or fewer report after each entity. numDownloaded counts across
                                // all batches.
                                if (entitiesToDownload <= 30 || numDownloaded % (entitiesToDownload / 30) == 0)
                                {
                                    // ReportProgress also throws if cancellation was requested, so
                                    // the per-entity path checks cancellation only at these
                                    // reporting points.
                                    ReportProgress(((float)numDownloaded / entitiesToDownload), cancellationToken);
                                }
                            }
                        }
                        _logger.Debug($"DownloadAsync: finished downloading batch of {numDownloaded} entities");
                    }
                    while (skipToken != null);
                }
            }
            finally
            {
                EntityService.ShowHiddenEntities = false;
            }
            return anyChangesSynchronized;
        }

        /// <summary>
        /// Hook run just before a downloaded entity with no local match is added; the default does
        /// nothing.
        /// </summary>
        protected virtual Task CheckAndFixPrerequisitesForSavingEntityAsync(TEntityType entityChangedOnServerSide, CancellationToken cancellationToken)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Hook run when adding a downloaded entity fails, before the exception is rethrown; the
        /// default does nothing.
        /// </summary>
        protected virtual void AnalyzeAndReportCauseForFailingToSaveEntityOnClientSide(TEntityType entity) { }

        /// <summary>
        /// This method is called directly after having downloaded the server-side entity (before saved it on client-side). Allows to modify entity before saving
        /// => needed when client has to be synched extensively (because of many migrations) => nav-properties are not settable any more
        /// directly
        /// </summary>
        protected virtual async Task AugmentChangedEntity(TEntityType changedEntity) { }

        /// <summary>
        /// When true, the first-sync bulk insert is skipped so that AugmentChangedEntity runs for
        /// every downloaded entity.
        /// </summary>
        protected virtual bool EntitiesMustBeAugmented => false;

        protected virtual async Task<Tuple<Expression<Func<TEntityType, bool>>, int>> CreateDownloadFilterPredicate(int numServerSideChangedEntities,
            DateTime lastSyncTime, CancellationToken cancellationToken)
        {
            // The filter uses >=, so an entity changed exactly at lastSyncTime is downloaded
            // again; the count passes through unchanged.
            return new Tuple<Expression<Func<TEntityType, bool>>, int>(p => p.LastChangeTime >= lastSyncTime, numServerSideChangedEntities);
        }

        /// <summary>
        /// Returns how many entities the server accepted; entities whose changes were discarded,
        /// skipped or only noted as failed are not counted.
        /// </summary>
        public async Task<int> UploadAsync(CancellationToken cancellationToken)
        {
            int entitiesUploaded = 0;
            try
            {
                // The timer's Step calls only label profiling sections and have no effect on the
                // sync itself.
                using (var sw = new ProfilingTimer("init upload"))
                {
                    int newEntitiesProcessed = 0;
                    ReportProgress(0, cancellationToken);
                    // upload all changed existing entities (i.e. with ID > 0)
                    EntityService.ShowHiddenEntities = true;
                    sw.Step("uploading changed entities");
                    // Only entities already known to the server (ID > 0) that changed locally are
                    // sent as updates; new ones follow in the second phase.
                    using (var changedEntities = EntityService.LoadAll(e => e.ID > 0 && e.ChangedSinceLastSynchronization).GetEnumerator())
                    {

                        while (changedEntities.MoveNext())
                        {
                            TEntityType entity = changedEntities.Current;
                            // The server has rejected these local changes, so the local copy is
                            // replaced by the server copy and nothing is uploaded.
                            if (entity.DiscardClientSideChanges)
                            {
                                await DiscardClientSideChanges(cancellationToken, entity);
                                continue;
                            }
                            // don't upload entities that do not have a single value in their references
                            if (entity.MustBeUploaded && await AssertReferencedEntitiesSeemToExistOnServer(entity))
                            {
                                // The entity is marked synchronized and saved only after the
                                // server accepted the update, so a failed update leaves it marked
                                // as changed unless NoteUploadException clears the flag.
                                try
                                {
                                    await Proxy.UpdateAsync(entity, cancellationToken);
                                    // mark as uploaded
                                    MarkAsSynched(entity);
                                    // saving changes for this entity
                                    await EntityService.UpdateAsyncWithoutValidation(entity);
                                    entitiesUploaded++;
                                }
                                catch (WebRequestException ex)
                                {
                                    /*Handle case where instance of entity has been changed on the server-side.
                                      This happens when the server's OData endpoint is used to modify an entity also being modified
                                      on the client-side; another use case for ssenarios like this might be two devices sharing the same
                                      account while one of them deleting the entity.
                                     */
                                    bool exceptionWasHandled = await HandleEntityUploadConflict(ex, entity);
                                    // When the subclass does not handle the conflict, the parsed
                                    // exception decides: a non-fatal error is stored on the entity
                                    // and the loop moves on, otherwise the exception is rethrown
                                    // and ends the upload.
                                    if (!exceptionWasHandled)
                                    {
                                        var exceptionSummary = ExceptionParser.Parse(ex);
                                        if (exceptionSummary.ContinueSynchronization)
                                        {
                                            await NoteUploadException(entity, exceptionSummary.ErrorMessage);
                                        }
                                        else
                                        {
                                            throw;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // upload all new entities (i.e. with ID < 0)
                    sw.Step("finding new entities");
                    // The list is materialized before the loop so the query is not affected by the
                    // ID changes made inside it.
                    List<TEntityType> newEntities = EntityService.LoadAll(e => e.ID < 0).ToList();
                    int totalNumNewEntities = newEntities.Count;

                    // Progress after each new entity counts skipped and failed ones too; for
                    // example 4 new entities report 0.25, 0.5, 0.75 and 1.
                    foreach (var entity in newEntities)
                    {
                        sw.Step("iterating new entity");
                        // don't upload entities that do not have a single value in their references
                        if (entity.MustBeUploaded && await AssertReferencedEntitiesSeemToExistOnServer(entity))
                        {
                            try
                            {
                                // submit to server
                                sw.Step("proxy.addasync");
                                var addedEntity = await Proxy.AddAsync(entity, cancellationToken);
                                // replace id (secondary key) with server-side one
                                sw.Step("saving changes for this entity to db");
                                // The local row takes the server-assigned ID before it is marked
                                // synchronized and saved.
                                await EntityService.UpdateEntityIDAsync(entity, addedEntity.ID);
                                // mark as uploaded
                                MarkAsSynched(entity);
                                // saving changes for this entity
                                await EntityService.UpdateAsyncWithoutValidation(entity);
                                entitiesUploaded++;
                            }
                            catch (WebRequestException ex)
                            {
                                /*Handle case where 
                                  a) the url is incorrect (wrong entity collection name e.g.)
                                  b) server side didn't get the DTO because of the client having submitted wrong formatted entries
                                  c) server-side-set restrictions to the property value weren't met (invalid enum property that's annotated with [Enum], e.g.)
                                 */
                                var exceptionSummary = ExceptionParser.Parse(ex);
                                // Unlike the update phase, the exception is parsed before the
                                // subclass handler runs, but the parsed result is only used if the
                                // handler returns false.
                                var customExceptionHandled = await HandleEntityUploadConflict(ex, entity);
                                if (!customExceptionHandled)
                                {
                                    if (exceptionSummary.ContinueSynchronization)
                                    {
                                        await NoteUploadException(entity, exceptionSummary.ErrorMessage);
                                        _logger.Warn(() => $"---- Non-Fatal Exception occurred in {typeof(TEntityType).Name} upload: {exceptionSummary.ErrorMessage}");
                                    }
                                    else
                                    {
                                        _logger.Warn(() => $"---- Fatal Exception occurred in {typeof(TEntityType).Name} upload: {exceptionSummary.ErrorMessage}");
                                        throw;
                                    }
                                }
                            }
                        }
                        // update progress reporting
                        ReportProgress(((float)++newEntitiesProcessed / totalNumNewEntities), cancellationToken);
                    }
                }
            }
            finally
            {
                EntityService.ShowHiddenEntities = false;
            }
            return entitiesUploaded;
        }

        /// <summary>
        /// Overwrites the local entity with the server copy loaded by ID, without calling
        /// MarkAsSynched.
        /// </summary>
        protected async Task DiscardClientSideChanges(CancellationToken cancellationToken, TEntityType entity)
        {
            var serverSideEntity = await Proxy.LoadAsync(entity.ID, cancellationToken);
            //don't mark as synchronized because this status was discarded by the server anyway (e.g. by `UserSynchronizationController.ExtractUploadedEntitiesIfUserSynchronizationIsAllowed`)
            await EntityService.UpdateAsyncWithoutValidation(serverSideEntity);
        }

        /// <summary>
        /// Default lets every entity be uploaded; an override returning false skips the entity in
        /// this run without recording an error.
        /// </summary>
        protected virtual async Task<bool> AssertReferencedEntitiesSeemToExistOnServer(TEntityType entity)
        {
            return true;
        }

        /// <summary>
        /// Clearing ChangedSinceLastSynchronization keeps a failed update out of the next update
        /// phase until it changes again; a new entity still has a negative ID, so the new-entity
        /// phase, which filters on ID only, picks it up again.
        /// </summary>
        protected async Task NoteUploadException(TEntityType entity, string exceptionSummaryErrorMessage)
        {
            // The error time and message are stored on the entity itself and are cleared again by
            // MarkAsSynched on a later successful sync.
            entity.LastSyncErrorTime = DateTimeProvider.Now;
            entity.LastSyncError = exceptionSummaryErrorMessage;
            entity.ChangedSinceLastSynchronization = false;
            await EntityService.UpdateAsyncWithoutValidation(entity);
        }

        /// <summary>
        /// Default leaves every upload exception to the exception parser; an override returns true
        /// when it has dealt with the conflict itself.
        /// </summary>
        protected virtual async Task<bool> HandleEntityUploadConflict(WebRequestException webRequestException, TEntityType entity)
        {
            return false;
        }

        /// <summary>
        /// Receives the progress of the current step as a fraction, 0 at the start of a step and up
        /// to 1.
        /// </summary>
        public event EventHandler<float> OnSyncStepProceededing;

        /// <summary>
        /// Default performs no deletions and reports zero.
        /// </summary>
        public virtual async Task<int> DeleteClientSideDeletedEntitiesAsync(CancellationToken cancellationToken)
        {
            return 0;
        }

        /// <summary>
        /// Default does nothing and returns false.
        /// </summary>
        public virtual async Task<bool> DeleteServerSideDeletedEntities(int totalActiveEntitiesOnServerSide, CancellationToken cancellationToken)
        {
            return false;
        }

        /// <summary>
        /// Takes a comma-separated ID list; for example "5,,7" deletes 5 and 7, skipping the empty
        /// piece.
        /// </summary>
        public virtual async Task<bool> DeleteServerSideDeletedEntities(string serverSideDeletedEntityIds, CancellationToken cancellationToken)
        {
            bool anyEntitiesDeleted = false;
            if (serverSideDeletedEntityIds != null)
            {
                foreach (var entityid in Regex.Split(serverSideDeletedEntityIds, ",", RegexOptions.Multiline))
                {
                    if (entityid.IsNothing()) continue;
                    // A piece that is not a whole number makes Convert.ToInt32 throw, and that
                    // aborts the remaining deletions.
                    int id = Convert.ToInt32(entityid);
                    // IDs with no local entity are ignored.
                    if (EntityService.Exists(id))
                    {
                        EntityService.Delete(id, true);
                    }
                }
                // Set whenever a list was given, even if none of its IDs existed locally; only a
                // null list returns false.
                anyEntitiesDeleted = true;
            }
            return anyEntitiesDeleted;
        }

        /// <summary>
        /// Clears the change flag and any stored sync error and stamps the sync time; used for both
        /// downloaded and uploaded entities.
        /// </summary>
        protected static void MarkAsSynched(TEntityType entity)
        {
            entity.ChangedSinceLastSynchronization = false;
            entity.LastSyncTime = DateTimeProvider.Now;
            entity.LastSyncError = null;
            entity.LastSyncErrorTime = null;
        }

        protected void ReportProgress(float progress, CancellationToken token)
        {
            // Checking cancellation before raising the event makes each progress report a
            // cancellation point that throws OperationCanceledException.
            token.ThrowIfCancellationRequested();
            OnSyncStepProceededing?.Invoke(this, progress);
        }
    }
}
