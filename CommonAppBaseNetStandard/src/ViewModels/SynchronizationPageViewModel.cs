/*
 * Runs the synchronization page. When the page appears, Synchronize builds a fresh domain sync
 * manager and, if Login is set, fetches an API key with Login, Password and Subdomain. On a first
 * synchronization it then runs onboarding dialogs, and it runs the full synchronization unless
 * JustCheckCredentials is set. The sync manager raises progress events on other threads; the
 * handlers marshal them to the main thread and raise change notifications for Progress,
 * SyncStepProgress and ProgressText. A failure or cancellation goes through ReactOnFailedSync, and
 * success closes or replaces the page. Leaving the page cancels the shared token source and
 * unsubscribes the handlers, so the credential properties must be set before the page appears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.EntityServices.Base;
using CommonAppBaseNetStandard.Enums;
using CommonAppBaseNetStandard.Extensions;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.Pages;
using CommonAppBaseNetStandard.PlatformServices;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.SyncManagers;
using CommonAppBaseNetStandard.UI;
using Xamarin.Forms;
using Task = System.Threading.Tasks.Task;

namespace CommonAppBaseNetStandard.ViewModels
{
    /// <summary>
    /// View model for the page that performs an explicit synchronization. Its inputs are set from
    /// outside as properties rather than passed as constructor arguments.
    /// </summary>
    public class SynchronizationPageViewModel : PageViewModel
    {
        private readonly IDataDeletionService _dataDeletionService;
        private readonly IAnalyticsService _analyticsService;
        private readonly IEntityService<User> _usersService;
        private readonly ISyncStatusNotificationService _syncStatusNotificationService;

        /// <summary>
        /// Description of the last completed sync step. OnSyncStepProceeding re-renders it with the
        /// running step percentage added. It stays null until the first step succeeds, and then the
        /// percentage is simply appended after the header line.
        /// </summary>
        private string _originalSyncProgressText;

        public SynchronizationPageViewModel(
            IMyUserDialogs userDialogs,
            IDependencyInjector dependencyInjector,
            IClientSpecificParameters clientSpecificParameters,
            INavigation navigation,
            ITimeTrackingPageFactory pageFactory,
            IEntityService<User> usersService,
            IDataDeletionService dataDeletionService,
            INotificationsService notificationsService,
            IDomainSyncManager domainSyncManager,
            IAccountSettingsService<AccountSetting> accountSettingsService,
            IInternetStatusService internetStatusService,
            IAnalyticsService analyticsService,
            EntityIDUpdatePublisher entityIDUpdatePublisher,
            ISyncStatusNotificationService syncStatusNotificationService) : base(userDialogs, clientSpecificParameters, navigation, pageFactory, notificationsService, domainSyncManager,
                accountSettingsService, internetStatusService, entityIDUpdatePublisher)
        {
            // The injector is kept so that each Synchronize run can create its own
            // IDomainSyncManager rather than reusing the one handed to the base class.
            DependencyInjector = dependencyInjector;
            _usersService = usersService;
            _dataDeletionService = dataDeletionService;
            _analyticsService = analyticsService;
            _syncStatusNotificationService = syncStatusNotificationService;
        }

        public override bool ShowBackButton => false;
        public override string PageTitle => PortableResources.Synchronization_with_EvroTro_Servers;
        /// <summary>
        /// Progress is the overall value reported by the last successful step. SyncStepProgress is
        /// a fraction within the running step, shown multiplied by 100 as a percent. These setters
        /// raise no notification; the event handlers call OnPropertyChanged explicitly.
        /// </summary>
        public float Progress { get; set; }
        public float SyncStepProgress { get; set; }
        public string ProgressText { get; set; }

        private IDependencyInjector DependencyInjector { get; }
        /// <summary>
        /// Replaced on every Synchronize call. OnPageDisappearing unsubscribes only from the
        /// instance currently held here.
        /// </summary>
        private IDomainSyncManager DomainSyncManager { get; set; }
        /// <summary>
        /// When non-null, an API key is requested with Login, Password and Subdomain before any
        /// synchronization. When null, that step and onboarding are both skipped.
        /// </summary>
        public string Login { get; set; }
        public string Password { get; set; }
        public string Subdomain { get; set; }
        /// <summary>
        /// When true, only the API key request runs and the full synchronization is skipped. If
        /// that request fails, a previously working key is restored.
        /// </summary>
        public bool JustCheckCredentials { get; set; }

        public override async void OnPageAppearing(bool previousPageHasBeenPopped)
        {
            base.OnPageAppearing(previousPageHasBeenPopped);
            // Synchronization starts on every appearance, including when the page reappears after
            // another page was popped off it.
            await Synchronize();
        }

        public override void OnPageDisappearing(bool pageIsDisappearingByPoppingFromStack)
        {
            // Cancelling first lets a running GetApiKey or Synchronize call stop. Removing the
            // handlers afterwards keeps late progress callbacks from updating this view model.
            _syncCancellationTokenSource?.Cancel(true);
            base.OnPageDisappearing(pageIsDisappearingByPoppingFromStack);
            if (DomainSyncManager != null)
            {
                DomainSyncManager.OnSyncStepSuccessful -= OnSyncStepSuccessful;
                DomainSyncManager.OnSyncStepProceededing -= OnSyncStepProceeding;
            }
        }

        private async Task Synchronize()
        {
            await DoWithTransactionAndValidationErrorHandling(async () =>
            {
                // Snapshot, loaded as a cloned object, taken before any sync work. Its ApiKey and
                // LoginWithCurrentCredentialsHasFailed values are used later to restore the
                // earlier state after a failed credential check.
                var accountSettingsBeforeSync = _accountSettingsService.LoadAsClonedObject();
                // Zero completed synchronizations marks the first run. That enables onboarding,
                // the first-success analytics event and the deletion of local data on failure.
                var isFirstSynchronization = accountSettingsBeforeSync.NumSynchronizations == 0;
                var fetchingAPIKey = false;
                // The timer spans the whole run, and TotalDuration is read for the analytics event
                // while still inside this block.
                using (var timer = new ProfilingTimer())
                {
                    CreateDomainSyncManager();
                    SynchronizationResult result = null;

                    // A new token source per run. OnPageDisappearing and DoOnboarding both cancel
                    // through it.
                    _syncCancellationTokenSource = new CancellationTokenSource();

                    if (Login != null)
                    {
                        // Task.Run keeps the network call off the UI thread. The closure assigns
                        // result, which is read only after the await completes.
                        await Task.Run(async () =>
                        {
                            fetchingAPIKey = true;
                            result = await DomainSyncManager.GetApiKey(
                                _syncCancellationTokenSource.Token, Login, Password, Subdomain, true);
                            fetchingAPIKey = false;
                        });

                        if (result.ResultType == DomainSynchronizationResultType.Failed ||
                            result.ResultType == DomainSynchronizationResultType.Cancelled)
                        {
                            await ReactOnFailedSync(result, isFirstSynchronization);
                            // When only credentials were being checked and the earlier settings
                            // held a key not flagged as failed, that key is written back and the
                            // flag cleared. A failed check therefore leaves the previously working
                            // login in place.
                            if (JustCheckCredentials &&
                                accountSettingsBeforeSync.LoginWithCurrentCredentialsHasFailed == false &&
                                accountSettingsBeforeSync.ApiKey != null)
                            {
                                _accountSettingsService.Update(s =>
                                {
                                    s.ApiKey = accountSettingsBeforeSync.ApiKey;
                                    s.LoginWithCurrentCredentialsHasFailed = false;
                                });
                            }

                            return;
                        }
                        // Onboarding runs after the key is obtained so it reads the account
                        // permissions from current settings. If the user declines in the terminal
                        // case, the token is cancelled, and the following Synchronize call
                        // receives an already cancelled token.
                        if (isFirstSynchronization)
                            await DoOnboarding();
                    }

                    if (JustCheckCredentials == false)
                    {
                        await Task.Run(async () =>
                        {
                            result = await DomainSyncManager.Synchronize(_syncCancellationTokenSource.Token, true);
                        });

                        if (result.ResultType == DomainSynchronizationResultType.Failed ||
                            result.ResultType == DomainSynchronizationResultType.Cancelled)
                        {
                            await ReactOnFailedSync(result, isFirstSynchronization);
                            return;
                        }
                    }

                    // The elapsed time is truncated to whole milliseconds. For example, 12345.6 ms
                    // is reported as "12345".
                    if (isFirstSynchronization)
                    {
                        _analyticsService.TrackEvent("First Successful Synchronization",
                            new Dictionary<string, string>
                            {
                                {"Miliseconds", ((int) timer.TotalDuration.TotalMilliseconds).ToString()}
                            });
                    }

                    // Settings are loaded afresh rather than taken from the snapshot, because the
                    // synchronization may have changed the GPS tracking mode.
                    if (_accountSettingsService.Load().GPSTrackingMode != GPSTrackingModes.Disabled)
                    {
                        DependencyInjectorBase.CreateInstance<IGPSService>().UpdatePositionAsync(-1);
                    }
                }

                // If the first modal page is a SynchronizationPage, this page was shown modally
                // and is just dismissed. Otherwise the whole stack is replaced with the page the
                // factory picks for a first or a later explicit synchronization.
                var p = Navigation.ModalStack.FirstOrDefault();
                if (p is SynchronizationPage)
                {
                    await Navigation.PopModalAsync();
                }
                else
                {
                    Page page = PageFactory.CreatePageAfterExplicitSynchronization(isFirstSynchronization);

                    await Navigation.ReplaceStackWithPage(page);
                }
            });
        }

        /// <summary>
        /// Asks setup questions based on the account's permissions and stores the answers in
        /// account settings. For the terminal app kind it chooses between single-user and team
        /// modes. For other app kinds it marks onboarding as in progress and offers team reports
        /// and creation according to the read and write rights.
        /// </summary>
        private async Task DoOnboarding()
        {
            var accountSettings = _accountSettingsService.Load();
            // The app kind is compared with the localized Terminal resource string.
            if (ClientSpecificParameters.AppKind == PortableResources.Terminal)
            {
                // Without the right to write other users' entries, the terminal can only serve the
                // current user. Confirming switches to SingleUserApp with team creation off;
                // declining cancels the run.
                if (!accountSettings.CanWriteTimeEntriesForAnyOtherUsers)
                {
                    if (await UserDialogs.ConfirmAsync(PortableResources
                        .Die_von_Ihnen_eingegebenen_Zugangsdaten_gehören_nicht_zu_einem_Administrator_Account__Daher_wird_diese_app_nur_für_sie_selbst_und_nicht_für_weitere_Mitarbeiter_eingerichtet__Möchten_Sie_trotzdem_fortfahren_,
                        null, PortableResources.Fortfahren, PortableResources.Abbrechen))
                        _accountSettingsService.Update(accountSettings1 =>
                        {
                            accountSettings1.TeamTimeEntryCreationEnabled = false;
                            accountSettings1.MultiUserAppAuthenticationMethod =
                                MultiUserAppAuthenticationMethods.SingleUserApp;
                        });
                    else
                        _syncCancellationTokenSource.Cancel();
                }
                else if (accountSettings.MultiUserAppAuthenticationMethod ==
                    MultiUserAppAuthenticationMethods.ChipCardOrSingleUserApp ||
                    accountSettings.MultiUserAppAuthenticationMethod == MultiUserAppAuthenticationMethods.PinOrSingleUserApp)
                {
                    // The first button picks the team form of the current "or single user" method:
                    // PinOrSingleUserApp becomes Pin and ChipCardOrSingleUserApp becomes ChipCard,
                    // both with team creation on. The second button switches to SingleUserApp.
                    if (await UserDialogs.ConfirmAsync(PortableResources
                        .Sie_können_mit_dieser_Zeiteinträge_für_alle_Mitarbieter_oder_nur_für_sich_selbst_erfassen__Für_wen_soll_die_App_eingerichtet_werden_,
                        null, PortableResources.Für_alle_Mitarbeiter, PortableResources.Nur_für_mich))
                    {
                        if (accountSettings.MultiUserAppAuthenticationMethod ==
                            MultiUserAppAuthenticationMethods.PinOrSingleUserApp)
                            _accountSettingsService.Update(accountSettings1 =>
                            {
                                accountSettings1.MultiUserAppAuthenticationMethod =
                                    MultiUserAppAuthenticationMethods.Pin;
                                accountSettings1.TeamTimeEntryCreationEnabled = true;
                            });
                        else if (accountSettings.MultiUserAppAuthenticationMethod ==
                            MultiUserAppAuthenticationMethods.ChipCardOrSingleUserApp)
                            _accountSettingsService.Update(accountSettings1 =>
                            {
                                accountSettings1.MultiUserAppAuthenticationMethod =
                                    MultiUserAppAuthenticationMethods.ChipCard;
                                accountSettings1.TeamTimeEntryCreationEnabled = true;
                            });
                    }
                    else
                    {
                        _accountSettingsService.Update(accountSettings1 =>
                        {
                            accountSettings1.MultiUserAppAuthenticationMethod =
                                MultiUserAppAuthenticationMethods.SingleUserApp;
                            accountSettings1.TeamTimeEntryCreationEnabled = false;
                        });
                    }
                }
            }
            else
            {
                // The flag is set before any dialog and is not cleared in this method.
                _accountSettingsService.Update(s => s.OnboardingInProgress = true);
                // This check and the next one are mutually exclusive, so at most one question is
                // asked. Without read rights no question is asked and the team settings stay as
                // they were.
                if (accountSettings.CanReadTimeEntriesForAnyOtherUsers &&
                    accountSettings.CanWriteTimeEntriesForAnyOtherUsers)
                {
                    if (await UserDialogs.ConfirmAsync(PortableResources
                        .Sie_können_mit_dieser_App_eigene_Zeiteintraege_erstellen_und_auswerten__Möchten_Sie_zusaetzlich_auch_Zeiteintraege_für_Ihre_Mitarbeiter_erstellen_oder_Zeiteintraege_Ihrer_Mitarbeiter_auswerten_,
                        null, PortableResources.Ja, PortableResources.Nein))
                    {
                        _accountSettingsService.Update(s =>
                        {
                            s.TeamTimeEntryReportsEnabled = true;
                            s.TeamTimeEntryCreationEnabled = true;
                        });
                    }
                    else
                    {
                        _accountSettingsService.Update(s =>
                        {
                            s.TeamTimeEntryReportsEnabled = false;
                            s.TeamTimeEntryCreationEnabled = false;
                        });
                    }
                }

                // With read-only rights, only team reports can be offered. Declining leaves the
                // settings unchanged.
                if (accountSettings.CanReadTimeEntriesForAnyOtherUsers &&
                    !accountSettings.CanWriteTimeEntriesForAnyOtherUsers)
                {
                    if (await UserDialogs.ConfirmAsync(PortableResources
                        .Sie_können_mit_dieser_App_eigene_Zeiteintraege_erstellen_und_auswerten__Möchten_Sie_zusaetzlich_auch_Zeiteintraege_Ihrer_Mitarbeiter_auswerten_,
                        null, PortableResources.Ja, PortableResources.Nein))
                    {
                        _accountSettingsService.Update(s =>
                        {
                            s.TeamTimeEntryReportsEnabled = true;
                            s.TeamTimeEntryCreationEnabled = false;
                        });
                    }
                }
            }
        }

        /// <summary>
        /// If a first synchronization fails and no legacy data has been imported, all local data is
        /// deleted. SubdomainRequired is read beforehand and written back after the deletion so it
        /// survives it. The page is then closed, and the sync message is shown unless the run was
        /// cancelled or the page was not visible.
        /// </summary>
        private async Task ReactOnFailedSync(SynchronizationResult result, bool isFirstSynchronization)
        {
            if (isFirstSynchronization && !_accountSettingsService.Load().LegacyDataHasBeenImported)
            {
                var subdomainRequired = _accountSettingsService.Load().SubdomainRequired;
                _dataDeletionService.DeleteAllData(false, "Failed first synchronization");
                _accountSettingsService.Update(s => { s.SubdomainRequired = subdomainRequired; });
            }

            // Visibility is read before the page is closed below.
            var showErrorMessage = !result.SyncWasCancelled && ViewIsVisible;

            // A page shown modally is dismissed; otherwise it was pushed and is popped.
            var p = Navigation.ModalStack.FirstOrDefault();
            if (p is SynchronizationPage)
            {
                await Navigation.PopModalAsync();
            }
            else
            {
                await Navigation.PopAsync();
            }

            if (showErrorMessage)
                await UserDialogs.AlertAsync(result.SynchronizationMessage);
        }

        /// <summary>
        /// These handlers are removed again in OnPageDisappearing. A manager created on an earlier
        /// appearance was already unsubscribed when the page last disappeared.
        /// </summary>
        private void CreateDomainSyncManager()
        {
            DomainSyncManager = DependencyInjector.CreateInstance<IDomainSyncManager>();
            DomainSyncManager.OnSyncStepSuccessful += OnSyncStepSuccessful;
            DomainSyncManager.OnSyncStepProceededing += OnSyncStepProceeding;
        }

        /// <summary>
        /// Runs on the main thread because these properties are bound to the UI. Example:
        /// newProgress 0.374 gives " 37%" with the N0 format. A multi-line step text such as "A\nB"
        /// becomes "A 37%\nB" after the header line; a single-line text gets the percent appended
        /// at its end.
        /// </summary>
        private void OnSyncStepProceeding(object sender, float newProgress)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                SyncStepProgress = newProgress;
                var progressText = " " + (SyncStepProgress * 100).ToString("N0") + "%";
                ProgressText = PortableResources
                                   .Please_do_not_switch_off_your_device_until_this_initial_synhchronization_is_complete_ +
                               Environment.NewLine;
                if (_originalSyncProgressText != null &&
                    _originalSyncProgressText.Contains(Environment.NewLine))
                    ProgressText += _originalSyncProgressText.Replace(
                        Environment.NewLine,
                        progressText + Environment.NewLine);
                else
                    ProgressText += _originalSyncProgressText + progressText;
                OnPropertyChanged(nameof(SyncStepProgress));
                OnPropertyChanged(nameof(ProgressText));
            });
        }

        /// <summary>
        /// Stores the finished step's description for later percent updates and shows it without a
        /// percentage. Progress is taken directly from the event.
        /// </summary>
        private void OnSyncStepSuccessful(object sender,
            AbstractDomainSyncManager.SynchronizationStepDescription e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                Progress = e.Progress;
                _originalSyncProgressText = e.StepDescriptionText;
                ProgressText = PortableResources
                                   .Please_do_not_switch_off_your_device_until_this_initial_synhchronization_is_complete_ +
                               Environment.NewLine;
                ProgressText += _originalSyncProgressText;
                OnPropertyChanged(nameof(ProgressText));
                OnPropertyChanged(nameof(Progress));
            });
        }
    }
}
