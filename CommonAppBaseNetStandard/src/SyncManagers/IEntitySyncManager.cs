/*
 * Per-entity synchronization steps: download server changes since a given time, upload local
 * changes, send local deletions, and remove locally what the server deleted. Progress is reported
 * as a float.
 */
using CommonAppBaseNetStandard.DataLayer;
using System;
using System.Threading.Tasks;
using System.Threading;

namespace CommonAppBaseNetStandard.SyncManagers
{
    public interface IEntitySyncManager<TEntityType>
    {
        Task<Boolean> DownloadAsync(int numServerSideChangedEntities, DateTime lastSyncTime, CancellationToken cancellationToken);
        
        Task<int> UploadAsync(CancellationToken cancellationToken);

        Task<int> DeleteClientSideDeletedEntitiesAsync(CancellationToken cancellationToken);

        event EventHandler<float> OnSyncStepProceededing;

        /// <summary>
        /// One overload takes the server's active count and the other a string of deleted IDs, the
        /// two forms that ChangesDigest carries.
        /// </summary>
        Task<Boolean> DeleteServerSideDeletedEntities(int totalActiveEntitiesOnServerSide, CancellationToken cancellationToken);

        Task<Boolean> DeleteServerSideDeletedEntities(string serverSideDeletedEntityIds, CancellationToken cancellationToken);
    }
}
