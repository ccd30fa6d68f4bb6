/*
 * Notification policy that reports the latest synchronization failure stored in the account
 * settings. The settings are loaded each time CurrentNotifications is enumerated, and at most one
 * Error notification is yielded.
 */
using CommonAppBaseNetStandard.BusinessLayer;
using static CommonAppBaseNetStandard.BusinessLayer.Notification;
using System.Collections.Generic;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.DataObjects;

namespace CommonAppBaseNetStandard.Services.Notifications.Policies
{
    public class SyncErrorOccurredNotificationPolicy : AbstractSyncNotificationPolicy
    {
        private readonly IAccountSettingsService<AccountSetting> _accountSettingsService;

        public SyncErrorOccurredNotificationPolicy(int urgency, IAccountSettingsService<AccountSetting> accountSettingsService,
            DeliveryMethods deliveryMethod) : base(deliveryMethod, urgency)
        {
            _accountSettingsService = accountSettingsService;
        }

        public override IEnumerable<Notification> CurrentNotifications
        {
            get
            {
                var accountSettings = _accountSettingsService.Load();
                // Only null means no error. An empty message still yields a notification, with
                // nothing after the prefix.
                if (accountSettings.LastSynchronizationErrorMessage != null)
                {
                    // The stored message is appended unchanged to the localized prefix.
                    yield return CreateNotification(NotificationType.Error, PortableResources.Letzte_Synchronisation_fehlgeschlagen__ + accountSettings.LastSynchronizationErrorMessage);
                }
            }
        }
    }
}
