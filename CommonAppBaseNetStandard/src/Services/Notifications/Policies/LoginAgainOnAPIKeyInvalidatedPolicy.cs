/*
 * Raises an error notification asking the user to re-enter credentials when the stored account
 * settings show that login with the current credentials failed. Both of its handlers replace the
 * navigation stack with a new login page.
 */
namespace CommonAppBaseNetStandard.Services.Notifications.Policies
{
    using CommonAppBaseNetStandard.BusinessLayer;
    using CommonAppBaseNetStandard.DataObjects;
    using CommonAppBaseNetStandard.Helpers;
    using CommonAppBaseNetStandard.UI;
    using System.Collections.Generic;
    using Xamarin.Forms;

    using static PortableLocalized.PortableResources;

    public class LoginAgainOnAPIKeyInvalidatedPolicy : AbstractSyncNotificationPolicy
    {
        private readonly IAccountSettingsService<AccountSetting> _accountSettingsService;
        private readonly INavigation _navigation;
        private readonly ITimeTrackingPageFactory _pageFactory;

        /// <summary>
        /// The delivery method is always CustomDeliveryMethod; only the urgency can be configured.
        /// </summary>
        public LoginAgainOnAPIKeyInvalidatedPolicy(int urgency, IAccountSettingsService<AccountSetting> accountSettingsService, INavigation navigation, ITimeTrackingPageFactory pageFactory)
            : base(Notification.DeliveryMethods.CustomDeliveryMethod, urgency)
        {
            _accountSettingsService = accountSettingsService;
            _navigation = navigation;
            _pageFactory = pageFactory;
        }

        public override IEnumerable<Notification> CurrentNotifications
        {
            get
            {
                // Settings are loaded on every enumeration, so the notice disappears once the flag
                // is cleared. The Notification is built directly instead of through
                // CreateNotification because it also fills the fifth constructor argument, a
                // handler that receives the notification. Passing false sets the login page's
                // autoSkipToSynchronization to false.
                if (_accountSettingsService.Load().LoginWithCurrentCredentialsHasFailed)
                {
                    yield return new Notification(Notification.NotificationType.Error, 
                        Please_Reenter_credentials, 
                        Notification.DeliveryMethods.CustomDeliveryMethod, 
                        _urgency, 
                        async notification => await _navigation.ReplaceStackWithPage(_pageFactory.CreateLoginPage(false)),
                        async () => await _navigation.ReplaceStackWithPage(_pageFactory.CreateLoginPage(false)));
                }
            }
        }
    }
}
