/*
 * Keeps a reminder notification and an app badge in step with the number of time entries not yet
 * synchronized, leaving the platform work to four abstract hooks. When the app appears,
 * notifications are cleared, with a permission request first only if any time entry exists. When
 * it disappears, they are rebuilt. A rebuild clears first, counts unsynchronized entries,
 * schedules one notification 36 hours out when the count is positive, and sets the badge to the
 * count.
 */
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.SyncManagers;
using CommonAppBaseNetStandard.UI;
using System;
using System.Linq;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;

namespace CommonAppBaseNetStandard.Services
{
    public abstract class AbstractSyncStatusNotificationService : ISyncStatusNotificationService
    {
        private readonly IEntityService<TimeEntry> _timeEntriesService;
        private readonly IBackgroundThreadService _backgroundThreadService;
        /// <summary>
        /// Fixed at 1 for subclasses to use as the notification identifier.
        /// </summary>
        protected readonly int _notificationId = 1;

        public AbstractSyncStatusNotificationService(IEntityService<TimeEntry> timeEntriesService,
                                                     IBackgroundThreadService backgroundThreadService)
        {
            _timeEntriesService = timeEntriesService;
            _backgroundThreadService = backgroundThreadService;
        }

        public async Task OnApplicationAppearing()
        {
            // Permission is requested only once a time entry exists, so a user with no entries is
            // not prompted.
            if (_timeEntriesService.LoadFirstOrDefault(t => true) != null)
            {
                await this.RequestPermission();
            }
            await this.ClearAllNotifications();
        }
        public async Task RebuildNotifications()
        {
            await this.ClearAllNotifications();

            // An entry counts as unsynchronized when its ID is negative or
            // ChangedSinceLastSynchronization is set.
            var numNotSynchronizedTimeEntries = this._timeEntriesService.LoadAll(t => t.ID < 0 || t.ChangedSinceLastSynchronization, false).Count();

            if (numNotSynchronizedTimeEntries > 0)
            {
                var triggerDelayTime = this.TriggerDelayTime;
                // A count of one selects the singular string; a count of 4, for example, formats
                // the plural string with 4.
                var messageString = (numNotSynchronizedTimeEntries == 1)
                    ? PortableLocalized.PortableResources.Sie_haben_noch_einen_unsynchronisierten_Zeiteintrag_
                    : String.Format(PortableLocalized.PortableResources.Sie_haben_noch__0__unsynchronisierte_Zeiteintraege_, numNotSynchronizedTimeEntries);
                this.SetNotification(triggerDelayTime, messageString, PortableLocalized.PortableResources.Synchronisieren);
            }
            // This runs even when the count is 0, so the badge is reset once everything is
            // synchronized.
            await this.SetBadge(numNotSynchronizedTimeEntries);
        }

        public TimeSpan TriggerDelayTime => TimeSpan.FromHours(36);

        public async Task OnApplicationDisappearing()
        {
            await this.RebuildNotifications();
        }

        protected abstract Task RequestPermission();

        protected abstract Task SetBadge(int number);

        protected abstract void SetNotification(TimeSpan fireTime, String alertBody, String alertTitle);

        protected abstract Task ClearAllNotifications();
    }
}
