/*
 * Gathers the notifications of every policy added to Policies, most urgent first. The query runs
 * again on each enumeration, so it always reflects the policies' current state.
 */
namespace CommonAppBaseNetStandard.Services.Notifications
{
    using CommonAppBaseNetStandard.BusinessLayer;
    using System.Collections.Generic;
    using System.Linq;

    public class NotificationsService : INotificationsService
    {
        public List<INotificationPolicy> Policies { get; } = new List<INotificationPolicy>();

        public IEnumerable<Notification> CurrentNotifications => Policies.SelectMany(notificationPolicy => notificationPolicy.CurrentNotifications).OrderByDescending(m => m.Urgency);
    }
}
