/*
 * Sends the app's database file to support when the page appears, together with the user ID from
 * the account settings and the problem description from Init. The upload reports its percentage
 * into Progress. Once the server answers, the modal page is closed and the answer is shown in an
 * alert.
 */
using System.IO;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.EntityServices.Base;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.PlatformServices;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.SQLiteExtensions;
using CommonAppBaseNetStandard.SyncManagers;
using CommonAppBaseNetStandard.UI;
using Xamarin.Forms;

namespace CommonAppBaseNetStandard.ViewModels
{
    /// <summary>
    /// Shown in the synchronization page: uploads the app's database to support, shows the progress and the server's answer.
    /// </summary>
    public class DBUploadPageViewModel : PageViewModel
    {
        private readonly IBugReportingService _bugReportingService;
        /// <summary>
        /// Set by Init, which must run before the page appears.
        /// </summary>
        private string _problemDescription;

        public DBUploadPageViewModel(IMyUserDialogs userDialogs, IClientSpecificParameters clientSpecificParameters,
            INavigation navigation, ITimeTrackingPageFactory pageFactory, INotificationsService notificationsService,
            IDomainSyncManager domainSyncManager, IAccountSettingsService<AccountSetting> accountSettingsService,
            IInternetStatusService internetStatusService, EntityIDUpdatePublisher entityIDUpdatePublisher,
            IBugReportingService bugReportingService)
            : base(userDialogs, clientSpecificParameters, navigation, pageFactory, notificationsService, domainSyncManager,
                accountSettingsService, internetStatusService, entityIDUpdatePublisher)
        {
            _bugReportingService = bugReportingService;
        }

        public override bool ShowBackButton => false;
        public override string PageTitle => PortableResources.Feedback___Support;
        public float Progress { get; set; }
        public float SyncStepProgress { get; set; }
        public string ProgressText { get; set; }

        public void Init(string problemDescription)
        {
            _problemDescription = problemDescription;
        }

        public override async void OnPageAppearing(bool previousPageHasBeenPopped)
        {
            base.OnPageAppearing(previousPageHasBeenPopped);

            // Set and announced by hand, because the auto-property raises no change notification
            // itself.
            ProgressText = PortableResources.This_step_could_take_a_few_minutes_;
            OnPropertyChanged(nameof(ProgressText));

            // The file uploaded is LMTDB.DbPath joined to the data folder.
            await _bugReportingService.Upload(_accountSettingsService.Load().UserID, _problemDescription,
                Path.Combine(ClientSpecificParameters.DataPath, LMTDB.DbPath),
                percentComplete =>
                {
                    // Stores a fraction rather than a percentage, so 45 percent becomes 0.45f.
                    Progress = percentComplete / 100f;
                    OnPropertyChanged(nameof(Progress));
                },
                async answer =>
                {
                    // The modal page is closed before the answer is shown, so the alert appears
                    // over the page beneath it.
                    await Navigation.PopModalAsync();
                    await UserDialogs.AlertAsync(answer);
                });
        }
    }
}
