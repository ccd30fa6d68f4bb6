/*
 * Base for sync managers whose entities are soft-deleted locally: entities flagged Deleted are
 * deleted on the server first and only then hard-deleted locally. Hidden entities are made visible
 * on the entity service for the whole pass and hidden again in a finally block. A 404 counts as
 * already gone. Other server errors either restore the entity with an error note or abort the
 * pass, depending on the parsed exception.
 */
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.Model;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.Synchronization;
using Simple.OData.Client;

namespace CommonAppBaseNetStandard.SyncManagers
{
    public abstract class SoftDeletableEntitySyncManagerBase<TEntityType> : EntitySyncManagerBase<TEntityType>
        where TEntityType : class, IDataObject, ISoftDeleteableEntity
    {
        public SoftDeletableEntitySyncManagerBase(IApiCollectionProxy<TEntityType> proxy,
            ISoftDeleteableEntityService<TEntityType> entityService, IWebRequestExceptionParser exceptionParser,
            ILogger logger,
            IAccountSettingsService<AccountSetting> accountSettingsService)
            : base(proxy, entityService, exceptionParser, logger, accountSettingsService)
        {
        }

        /// <summary>
        /// Reports progress from 0 up to 1, one step per entity. Returns numHandled, which counts
        /// every entity processed, including those restored after a non-fatal failure. For example,
        /// 4 flagged entities with one non-fatal failure report 0.25, 0.5, 0.75 and 1, and the
        /// method returns 4.
        /// </summary>
        public override async Task<int> DeleteClientSideDeletedEntitiesAsync(CancellationToken cancellationToken)
        {
            int totalChangesPerformed = 0;
            var numHandled = 0;
            ReportProgress(0, cancellationToken);
            // The cast relies on EntityService being the soft-delete service passed to the
            // constructor. ShowHiddenEntities stays on until the finally block, even when a fatal
            // error is rethrown.
            var softDeleteableEntityService = (ISoftDeleteableEntityService<TEntityType>) EntityService;
            softDeleteableEntityService.ShowHiddenEntities = true;
            try
            {
                // The list is materialized before the loop and its count is used as the progress
                // divisor. When nothing is flagged, the loop never runs, so no division takes
                // place.
                var entities = EntityService.LoadAll(e => e.Deleted).ToList();
                var inputCount = entities.Count;
                foreach (var entity in entities)
                {
                    try
                    {
                        // The server delete comes first. If it throws, the local record is not
                        // deleted and the catch below decides what happens to it.
                        await Proxy.DeleteAsync(entity, cancellationToken);
                        EntityService.Delete(entity.ID, true);
                        totalChangesPerformed++;
                    }
                    catch (WebRequestException exception)
                    {
                        if (exception.Code != HttpStatusCode.NotFound)
                        {
                            var exceptionSummary = ExceptionParser.Parse(exception);
                            // For a non-fatal error, the entity is un-deleted and no longer marked
                            // as changed, and it records the error time and message. As a result
                            // it reappears locally and is not retried on the next sync.
                            if (exceptionSummary.ContinueSynchronization)
                            {
                                entity.LastSyncErrorTime = DateTimeProvider.Now;
                                entity.LastSyncError = PortableResources.Could_not_delete_time_entry_on_server_side__ +
                                                       exceptionSummary.ErrorMessage;
                                entity.ChangedSinceLastSynchronization = false;
                                entity.Deleted = false;
                                _logger.Warn(() =>
                                    "---- Non-Fatal Exception occurred in " + typeof(TEntityType).Name +
                                    " deletion on server side: " + exceptionSummary.ErrorMessage);
                                await EntityService.UpdateAsyncWithoutValidation(entity);
                            }
                            else
                            {
                                _logger.Warn(() =>
                                    "---- Fatal Exception occurred in " + typeof(TEntityType).Name +
                                    " deletion on server side: " + exceptionSummary.ErrorMessage);
                                // A fatal error ends the pass; entities not yet reached keep their
                                // Deleted flag for a later sync.
                                throw;
                            }
                        }
                        else
                        {
                            //404: Could not load through server, therefore it is already gone on server side. We can delete it locally.
                            EntityService.Delete(entity.ID, true);
                            totalChangesPerformed++;
                        }
                    }

                    // The pre-increment counts the current entity before the fraction is computed.
                    ReportProgress((float) ++numHandled / (float) inputCount, cancellationToken);
                }
            }
            finally
            {
                softDeleteableEntityService.ShowHiddenEntities = false;
            }

            return numHandled;
        }
    }
}
