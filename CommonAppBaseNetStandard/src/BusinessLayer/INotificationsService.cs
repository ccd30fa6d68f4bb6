/*
 * Exposes the current notifications together with a mutable list of the policies behind them.
 */
using System.Collections.Generic;

namespace CommonAppBaseNetStandard.BusinessLayer
{
    public interface  INotificationsService
    {
        IEnumerable<Notification> CurrentNotifications { get; }

        List<INotificationPolicy> Policies { get; }
    }
}
