/*
 * Base class for notification policies. Subclasses compute CurrentNotifications and build entries
 * through CreateNotification, which gives every notification the delivery method and urgency
 * passed to the constructor. _urgency is protected so subclasses that build a Notification
 * directly can reuse it.
 */
namespace CommonAppBaseNetStandard.Services.Notifications.Policies
{
    using CommonAppBaseNetStandard.BusinessLayer;
    using System.Collections.Generic;

    public abstract class AbstractSyncNotificationPolicy : INotificationPolicy
    {
        private readonly Notification.DeliveryMethods _deliveryMethod;
        protected readonly int _urgency;

        public abstract IEnumerable<Notification> CurrentNotifications { get; }

        public AbstractSyncNotificationPolicy(
            Notification.DeliveryMethods deliveryMethod,
            int urgency)
        {
            _deliveryMethod = deliveryMethod;
            _urgency = urgency;
        }

        protected Notification CreateNotification(Notification.NotificationType notificationType, string message)
        {
            return new Notification(notificationType, message, _deliveryMethod, _urgency, null, null);
        }

        /// <summary>
        /// Same as the two-argument form, but also attaches an action that runs when the
        /// notification is tapped. Both forms pass null as the fifth constructor argument.
        /// </summary>
        protected Notification CreateNotification(Notification.NotificationType notificationType, string message, System.Action onNotificationTappedAction)
        {
            return new Notification(notificationType, message, _deliveryMethod, _urgency, null, onNotificationTappedAction);
        }
    }
}
