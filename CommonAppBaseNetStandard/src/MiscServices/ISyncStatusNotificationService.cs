using System.Threading.Tasks;
using System;

namespace CommonAppBaseNetStandard.MiscServices
{
    /// <summary>
    /// A service that presents a permanent notification while background synchronization takes place 
    /// </summary>
    public interface ISyncStatusNotificationService
    {
        Task OnApplicationAppearing();
        Task RebuildNotifications();
        Task OnApplicationDisappearing();
        /// <summary>
        /// A TimeSpan exposed read-only, so callers can read the delay but not set it.
        /// </summary>
        TimeSpan TriggerDelayTime { get; }
    }
}
