/*
 * Synchronizes or downloads account settings under a cancellation token. Both imported namespaces
 * define AccountSetting, so each return type is written with its namespace.
 */
using CommonAppBaseNetStandard.APIEntities;
using CommonAppBaseNetStandard.DataObjects;
using System.Threading.Tasks;
using System.Threading;

namespace CommonAppBaseNetStandard.SyncManagers
{
    public interface IAccountSettingsSyncManager
    {
        Task<DataObjects.AccountSetting> SynchronizeAsync(CancellationToken cancellationToken);

        Task<APIEntities.AccountSetting> DownloadAsync(CancellationToken cancellationToken);
    }
}
