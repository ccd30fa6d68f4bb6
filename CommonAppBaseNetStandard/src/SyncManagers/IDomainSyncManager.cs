using System;
using System.Threading.Tasks;
using System.Threading;

namespace CommonAppBaseNetStandard.SyncManagers
{
    /// <summary>
    /// a logical unit encapsulating the scrum synchronization domain
    /// synchronization operations are usually blocking and therefore executes a domain background thread
    /// </summary>
    public interface IDomainSyncManager
    {
        event EventHandler<SynchronizationResult> OnSynchronizationFinished;

        /// <summary>
        /// True while a synchronization is in progress.
        /// </summary>
        Boolean Busy { get; }

        Boolean AnyClientSideDataHasChangedSinceLastSynchronization { get; }

        Task<SynchronizationResult> GetApiKey(CancellationToken cancellationToken, string login, string password, string subdomain, bool withoutTransaction);

        Task<SynchronizationResult> UploadPin(int userID, string newPin, bool withoutTransaction);

        /// <summary>
        /// the main synchronization procedure. this is blocking
        /// </summary>
        /// <param name="cancellationToken">allows an external <see cref="Task"/> to  cancel  syncronization</param>        
        Task<SynchronizationResult> Synchronize(CancellationToken cancellationToken = default(CancellationToken), Boolean withoutTransaction = false);

        event EventHandler<AbstractDomainSyncManager.SynchronizationStepDescription> OnSyncStepSuccessful;
        /// <summary>
        /// EntitySyncManagerBase raises an event of the same name with fractions of the expected
        /// count.
        /// </summary>
        event EventHandler<float> OnSyncStepProceededing;
    }
}
