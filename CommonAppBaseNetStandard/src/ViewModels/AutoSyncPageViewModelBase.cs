using System;
using System.Threading.Tasks;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using Task = System.Threading.Tasks.Task;
using CommonAppBaseNetStandard.EntityServices.Base;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.PlatformServices;
using CommonAppBaseNetStandard.SyncManagers;
using CommonAppBaseNetStandard.UI;
using Xamarin.Forms;

namespace CommonAppBaseNetStandard.ViewModels
{
    /// <summary>
    /// A page that synchronizes silently with the server while it is visible, and can be told to synchronize explicitly.
    /// </summary>
    public abstract class AutoSyncPageViewModelBase : PageViewModel
    {
        /// <summary>
        /// Checked every 30 seconds, so an automatic sync starts between 10 and about 10.5 minutes
        /// after the last attempt.
        /// </summary>
        private static readonly TimeSpan AutoSynchronizationInterval = TimeSpan.FromMinutes(10);
        private const int AutoSynchronizationCheckMilliseconds = 30000;

        /// <summary>
        /// Run generation. Each start and each disappearance increments it, so an older loop sees a
        /// mismatch and exits.
        /// </summary>
        private int _autoSynchronizationRun;

        protected AutoSyncPageViewModelBase(IMyUserDialogs userDialogs, IClientSpecificParameters clientSpecificParameters,
            INavigation navigation, ITimeTrackingPageFactory pageFactory, INotificationsService notificationsService,
            IDomainSyncManager domainSyncManager,
            IAccountSettingsService<AccountSetting> accountSettingsService,
            IInternetStatusService internetStatusService,
            EntityIDUpdatePublisher entityIDUpdatePublisher)
            : base(userDialogs, clientSpecificParameters, navigation, pageFactory, notificationsService, domainSyncManager,
                accountSettingsService, internetStatusService, entityIDUpdatePublisher)
        {
        }

        /// <summary>
        /// While the page is visible, synchronizes silently whenever the last automatic attempt is older than the interval,
        /// then runs <paramref name="afterSynchronization"/>. With <paramref name="synchronizeImmediately"/> false the first
        /// check waits one period.
        /// </summary>
        protected async void StartAutoSynchronization(Action afterSynchronization, bool synchronizeImmediately = true)
        {
            var run = ++_autoSynchronizationRun;

            if (!synchronizeImmediately)
                await Task.Delay(AutoSynchronizationCheckMilliseconds);

            // Ends when a newer run has started or the page is hidden. A loop sleeping in
            // Task.Delay notices this only after it wakes, up to 30 seconds later.
            while (run == _autoSynchronizationRun && ViewIsVisible)
            {
                if (DateTimeProvider.Now - _accountSettingsService.Load().LastAutoSynchronizationAttemptedClientSideTime >= AutoSynchronizationInterval)
                {
                    // The attempt time is recorded before syncing, so a failed or slow sync still
                    // counts and is not retried until the interval passes again. It is stored in
                    // account settings, so every page shares it.
                    _accountSettingsService.Update(s => s.LastAutoSynchronizationAttemptedClientSideTime = DateTimeProvider.Now);
                    await PerformSilentSynchronization(afterSynchronization);
                }

                await Task.Delay(AutoSynchronizationCheckMilliseconds);
            }
        }

        /// <summary>
        /// A complete synchronization with a waiting dialog, its result shown to the user.
        /// </summary>
        public virtual async void ForceExplicitSync(Action afterRefreshHandler = null, bool doNotWarnOnErrors = false)
        {
            // Set before the sync starts so that this sync reads it.
            _accountSettingsService.Update(s => s.ForceNonMinimalisticSyncOnNextSync = true);

            var syncResult = await PerformSynchronization(true, afterRefreshHandler);

            ShowSyncResult(syncResult, doNotWarnOnErrors);
        }

        public override void OnPageDisappearing(bool pageIsDisappearingByPoppingFromStack)
        {
            base.OnPageDisappearing(pageIsDisappearingByPoppingFromStack);
            // Invalidates the running loop rather than cancelling it.
            _autoSynchronizationRun++;
        }
    }
}
