/*
 * Produces one information notice while the device has no internet connection, using the delivery
 * method and urgency passed in.
 */
namespace CommonAppBaseNetStandard.Services.Notifications.Policies
{
    using System.Collections.Generic;
    using CommonAppBaseNetStandard.PlatformServices;
    using CommonAppBaseNetStandard.BusinessLayer;

    using static CommonAppBaseNetStandard.PortableLocalized.PortableResources;

    public class AppIsOfflineNotificationPolicy : AbstractSyncNotificationPolicy
    {
        private readonly IInternetStatusService _internetStatusService;

        /// <summary>
        /// The parameter order differs from the base constructor, with urgency first, so callers
        /// must follow this signature.
        /// </summary>
        public AppIsOfflineNotificationPolicy(
            int urgency,
            IInternetStatusService internetStatusService,
            Notification.DeliveryMethods deliveryMethod)
            : base(deliveryMethod, urgency)
        {
            _internetStatusService = internetStatusService;
        }

        public override IEnumerable<Notification> CurrentNotifications
        {
            get
            {
                // Because the getter is an iterator, IsOnline is checked on each enumeration and
                // not at construction. While the device is online the sequence is empty.
                if (!_internetStatusService.IsOnline)
                {
                    yield return CreateNotification(Notification.NotificationType.Information, Ihre_Internetverbindung_ist_derzeit_unterbrochen__Diese_App_kann_sich_daher_nicht_mit_dem_EvroTro_Server_synchronisieren_);
                }
            }
        }
    }
}
