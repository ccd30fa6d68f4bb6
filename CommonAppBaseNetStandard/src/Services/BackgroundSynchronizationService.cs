/*
 * Runs one blocking domain synchronization for background execution and reports whether it
 * succeeded. The sync manager comes from the static dependency injector, and its async Synchronize
 * is awaited synchronously with no cancellation. Any exception is tracked and yields false.
 * Otherwise an event with the result type and message is tracked, and true is returned only for
 * Success or SuccessWithWarnings.
 */
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.SyncManagers;
using System;
using System.Collections.Generic;
using System.Threading;

namespace CommonAppBaseNetStandard.Services
{
    public static class BackgroundSynchronizationService
    {
        public static bool PerformBackgroundSynchronization()
        {
            SynchronizationResult syncStatus = null;
            try
            {
                // GetAwaiter().GetResult() blocks the calling thread and rethrows the original
                // exception rather than an AggregateException.
                syncStatus = DependencyInjectorBase.
                    CreateInstance<StandardAppDomainSyncManager>().
                    Synchronize(CancellationToken.None, false).
                                    GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                DependencyInjectorBase.CreateInstance<IAnalyticsService>().TrackError(e);
                return false;
            }
            DependencyInjectorBase.CreateInstance<IAnalyticsService>().TrackEvent("PerformBackgroundSynchronization finished.", new Dictionary<string, string>
            {
                {"ResultType", syncStatus == null ? "Exception" : syncStatus?.ResultType.ToString() },
                {"SyncMessage", syncStatus.SynchronizationMessage }
            });
            if (syncStatus.ResultType == DomainSynchronizationResultType.Success || syncStatus.ResultType == DomainSynchronizationResultType.SuccessWithWarnings)
            {
                return true;
            }
            return false;
        }
    }
}
