/*
 * Supplies the notifications that one policy currently produces.
 */
using System.Collections.Generic;

namespace CommonAppBaseNetStandard.BusinessLayer
{
    public interface INotificationPolicy
    {
        IEnumerable<Notification> CurrentNotifications { get; }
    }
}
