/*
 * Notification policy that warns when the client has not synchronized for longer than a configured
 * number of minutes. Each enumeration of CurrentNotifications loads the account settings afresh
 * and yields at most one warning, built through CreateNotification.
 */
using CommonAppBaseNetStandard.Helpers;
using static CommonAppBaseNetStandard.BusinessLayer.Notification;
using System.Collections.Generic;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;


namespace CommonAppBaseNetStandard.Services.Notifications.Policies
{
    public class OverdueSyncNotificationPolicy : AbstractSyncNotificationPolicy
    {
        private readonly IAccountSettingsService<AccountSetting> _accountSettingsService;
        private readonly DeliveryMethods _deliveryMethod;
        /// <summary>
        /// Allowed age, in minutes, of the last client-side synchronization before the warning
        /// appears.
        /// </summary>
        public readonly int MinutesToWarning;

        public OverdueSyncNotificationPolicy(int urgency, IAccountSettingsService<AccountSetting> accountSettingsService, int minutesToWarning,
            DeliveryMethods deliveryMethod) : base(deliveryMethod, urgency)
        {
            MinutesToWarning = minutesToWarning;
            _accountSettingsService = accountSettingsService;
            _deliveryMethod = deliveryMethod;
        }

        public override IEnumerable<Notification> CurrentNotifications
        {
            get
            {
                var accountSettings = _accountSettingsService.Load();
                // The warning fires once the last sync is older than the threshold. With
                // MinutesToWarning 90 and the time now 12:00, a sync at 10:29 qualifies and one at
                // 10:31 does not.
                if (accountSettings.LastClientSideSynchronizationTime < DateTimeProvider.Now.AddMinutes(-MinutesToWarning))
                {
                    // No warning is given during the first five minutes after app start, which
                    // leaves time for a sync before an old timestamp is reported.
                    if (accountSettings.AppStartTime < DateTimeProvider.Now.AddMinutes(-5))
                    {
                        // The threshold is split into hours and minutes for the message, so 90
                        // becomes 1 and 30.
                        var notificationText = string.Format(PortableResources.NotificationServiceTest_WarningOnLongPendingSynchronization_Die_letzte_erfolgreiche_Synchronisation_ist_liegt_bereits__0__Stunden_und__1__Minuten_zurück__Bitte_ueberprüfen_Sie_Ihre_Internetverbindung,
                            MinutesToWarning / 60, MinutesToWarning % 60);
                        var notificationType = NotificationType.Warning;

                        yield return CreateNotification(notificationType, notificationText);
                    }
                }
            }
        }
    }
}
