/*
 * Notification policy that reports time entries whose last synchronization failed and lets the
 * user open a page about them. Each enumeration counts the failed entries anew and yields at most
 * one Error notification. Its text depends on the count, and its action navigates through the
 * injected INavigation to a page from the page factory.
 */
using CommonAppBaseNetStandard.BusinessLayer;
using static CommonAppBaseNetStandard.BusinessLayer.Notification;
using System.Linq;
using CommonAppBaseNetStandard.PortableLocalized;
using System.Collections.Generic;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Enums;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.UI;
using Xamarin.Forms;

namespace CommonAppBaseNetStandard.Services.Notifications.Policies
{
    public class TimeEntriesCouldNotBeSynchedNotificationPolicy : AbstractSyncNotificationPolicy
    {
        private readonly IEntityService<TimeEntry> _timeEntriesService;
        private readonly ITimeTrackingPageFactory _pageFactory;
        private readonly INavigation _navigation;
        private readonly IAccountSettingsService<AccountSetting> _accountSettingsService;

        public TimeEntriesCouldNotBeSynchedNotificationPolicy(int urgency, IEntityService<TimeEntry> timeEntriesService, DeliveryMethods deliveryMethod, ITimeTrackingPageFactory pageFactory, INavigation navigation, IAccountSettingsService<AccountSetting> accountSettingsService) : base(deliveryMethod, urgency)
        {
            _timeEntriesService = timeEntriesService;
            _pageFactory = pageFactory;
            _navigation = navigation;
            _accountSettingsService = accountSettingsService;
        }

        public override IEnumerable<Notification> CurrentNotifications
        {
            get
            {
                // An entry counts as failed when LastSyncError is non-null. All matching entries
                // are loaded only to be counted.
                var errorCount = _timeEntriesService.LoadAll(t => t.LastSyncError != null).Count();
                if (errorCount > 0)
                {
                    // One failed entry gets the singular text; more get the plural text with the
                    // count filled in, for example 3.
                    yield return CreateNotification(NotificationType.Error,
                        errorCount == 1
                            ? PortableResources.Ein_Zeiteintrag_konnte_nicht_zum_LogMyTime_Server_uebertragen_werden_
                            : string.Format(
                                PortableResources._0__Zeiteintraege_konnten_nicht_zum_LogMyTime_Server_uebertragen_werden_,
                                errorCount),
                        () =>
                    {
                        // The authentication method is read when the action runs, not when the
                        // notification is built. A single-user app goes straight to the
                        // synchronization errors page, and every other mode goes to the login
                        // page.
                        if (_accountSettingsService.Load().MultiUserAppAuthenticationMethod == MultiUserAppAuthenticationMethods.SingleUserApp)
                            _navigation.PushAsync(_pageFactory.CreateSynchronizationErrorsPage());
                        else
                            _navigation.PushAsync(_pageFactory.CreateLoginPage(false, false));
                    });
                }
            }
        }
    }
}
