/*
 * Domain sync manager for shared terminal devices. After the base syncs the account settings, it
 * keeps single-user mode if the device was already in it and turns off team reports and
 * onboarding. It re-marks local time entries with negative IDs when the server reported a clock
 * deviation. It then checks the configured authentication method before saving: unconfigured apps,
 * NFC errors in chip-card mode and non-admin logins in PIN mode all throw. Time entries are not
 * downloaded by default, and minimalistic sync is not allowed.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Enums;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.PlatformServices;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.Synchronization;
using CommonAppBaseNetStandard.UI;


namespace CommonAppBaseNetStandard.SyncManagers
{
    public class TerminalDomainSyncManager : AbstractDomainSyncManager
    {
        /// <summary>
        /// Used only to check for an NFC error when chip-card authentication is configured.
        /// </summary>
        private readonly INfcService _nfcService;

        public TerminalDomainSyncManager(IEntitySyncManager<Client> clientsSyncManager,
            IEntitySyncManager<Project> projectsSyncManager, IEntitySyncManager<Task> tasksSyncManager,
            IEntitySyncManager<User> usersSyncManager, IEntitySyncManager<TimeEntry> timeEntrySyncManager,
            IAccountSettingsSyncManager accountSettingsSyncManager, ILMTODataClient oDataClient,
            IAccountSettingsService<AccountSetting> accountSettingsService,
            ILogger logger, IEntityService<Client> clientsSyncService, IEntityService<Project> projectsSyncService,
            IEntityService<Task> tasksSyncService, ISoftDeleteableEntityService<TimeEntry> timeEntrySyncService,
            IEntityService<User> usersSyncService,
            IWebRequestExceptionParser exceptionParser, ILocalizationService localizationService,
            IEntitySyncManager<Department> departmentsSyncManager, IAnalyticsService analyticsService,
            IInternetStatusService internetStatusService, IClientSpecificParameters clientSpecificParameters,
            INfcService nfcService) : base(
                clientsSyncManager, projectsSyncManager, tasksSyncManager, usersSyncManager,
                timeEntrySyncManager, accountSettingsSyncManager,
                oDataClient, accountSettingsService, logger, clientsSyncService, projectsSyncService,
                tasksSyncService, timeEntrySyncService, usersSyncService,
                exceptionParser,
                localizationService, departmentsSyncManager, analyticsService, internetStatusService,
                clientSpecificParameters
            )
        {
            _nfcService = nfcService;
        }

        /// <summary>
        /// Delegates to the base only; the same-user check done by the standard variant is not
        /// applied here.
        /// </summary>
        protected override void ValidateNewAccountSettings(APIEntities.AccountSetting serverSideSetting)
        {
            base.ValidateNewAccountSettings(serverSideSetting);
        }

        protected override async System.Threading.Tasks.Task<DataObjects.AccountSetting> SyncAccountSettings(CancellationToken cancellationToken)
        {
            // Read before the base call so that the previous local mode is captured, not the mode
            // the base returns.
            var appWasInSingleUserMode = AccountSettingsService.Load().MultiUserAppAuthenticationMethod ==
                                         MultiUserAppAuthenticationMethods.SingleUserApp;
            var accountSettings = await base.SyncAccountSettings(cancellationToken);
            if (appWasInSingleUserMode)
                accountSettings.MultiUserAppAuthenticationMethod = MultiUserAppAuthenticationMethods.SingleUserApp;

            accountSettings.TeamTimeEntryReportsEnabled = false;
            accountSettings.OnboardingInProgress = false;
            await HandleTamperedSystemTime(accountSettings);
            // A throw in any case leaves the settings unsaved by this method. Methods not listed
            // pass through unchanged.
            switch (accountSettings.MultiUserAppAuthenticationMethod)
            {
                case MultiUserAppAuthenticationMethods.NotConfigured:
                    throw new Exception(
                        PortableResources
                            .This_app_must_first_be_configured_on_the_EvroTro_Website_before_you_can_log_into_your_account_here__Please_contact_support_evrotro_de_if_you_require_further_information_);
                case MultiUserAppAuthenticationMethods.ChipCard:
                    // Any non-null NFC error text becomes the exception message, which blocks
                    // chip-card setup until it is resolved.
                    var nfcError = await _nfcService.GetNFCErrorState();
                    if (nfcError != null)
                    {
                        throw new Exception(nfcError);
                    }

                    break;
                case MultiUserAppAuthenticationMethods.Pin:
                    // PIN mode requires a CompanyAdmin login, and only then is team time entry
                    // creation enabled.
                    if (accountSettings.AccessRights != AccessorRoles.CompanyAdmin)
                    {
                        throw new Exception(
                            PortableResources.You_must_log_in_as_with_an_administrator_account_in_order_to_set_up_this_app_with_multi_user_support_);
                    }
                    accountSettings.TeamTimeEntryCreationEnabled = true;
                    break;
                case MultiUserAppAuthenticationMethods.SingleUserApp:
                    accountSettings.TeamTimeEntryCreationEnabled = false;
                    break;
            }

            AccountSettingsService.Save(accountSettings);
            return accountSettings;
        }

        /// <summary>
        /// Runs only when the settings report that client and server time differed. Every local
        /// time entry with a negative ID gets StopWatchCertificationStatus 5 and both position
        /// statuses set to 19, and is saved without validation.
        /// </summary>
        private async System.Threading.Tasks.Task HandleTamperedSystemTime(DataObjects.AccountSetting accountSettings)
        {
            if (accountSettings.ClientSideTimeWasDifferentFromServer)
            {
                foreach (var tamperedTimeEntry in _timeEntriesService.LoadAll(t => t.ID < 0))
                {
                    tamperedTimeEntry.StopWatchCertificationStatus = 5;
                    tamperedTimeEntry.StartTimePositionStatus = 19;
                    tamperedTimeEntry.EndTimePositionStatus = 19;
                    await _timeEntriesService.UpdateAsyncWithoutValidation(tamperedTimeEntry);
                }
            }
        }

        /// <summary>
        /// Always false here; the standard variant returns true.
        /// </summary>
        public override bool DownloadTimeEntriesByDefault => false;

        protected override bool MinimalisticSyncAllowed => false;
    }
}
