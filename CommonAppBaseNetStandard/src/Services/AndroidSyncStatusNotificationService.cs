/*
 * Implements the sync status hooks for Android with every override empty. The base class still
 * counts unsynchronized entries, but no permission prompt, badge or notification results.
 */
using System;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.UI;

namespace CommonAppBaseNetStandard.Services
{
    public class AndroidSyncStatusNotificationService : AbstractSyncStatusNotificationService
    {
        public AndroidSyncStatusNotificationService(IEntityService<TimeEntry> timeEntriesService,
                                                    IBackgroundThreadService backgroundThreadService)
            : base(timeEntriesService, backgroundThreadService)
        { }

        /// <summary>
        /// Marked async with an empty body, so each returned task completes immediately and
        /// awaiting callers continue without delay.
        /// </summary>
        protected override async Task RequestPermission()
        {
        }

        protected override async Task SetBadge(int number)
        {
        }

        protected override void SetNotification(TimeSpan fireTime, string alertBody, string alertTitle)
        {
        }

        protected override async Task ClearAllNotifications()
        {
        }
    }
}
