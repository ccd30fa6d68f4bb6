using System.Threading;
using System.Threading.Tasks;

namespace CommonAppBaseNetStandard.Synchronization
{
    /// <summary>
    /// access to the server's account settings of the logged in user
    /// </summary>
    public interface IAccountSettingApiCollectionProxy<TAccountSetting>
    {
        /// <summary>
        /// There is no id parameter because the server returns the setting of the logged in user.
        /// </summary>
        Task<TAccountSetting> LoadAsync(CancellationToken cancellationToken);
    }
}
