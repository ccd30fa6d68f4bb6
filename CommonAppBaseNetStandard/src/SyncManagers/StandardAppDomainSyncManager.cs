/*
 * Domain sync manager for the standard single-user app, built on AbstractDomainSyncManager, to
 * which it passes all its dependencies unchanged. It rejects a login that belongs to a different
 * user than the one already stored locally. It forces every synced account-settings object into
 * single-user mode with GPS tracking disabled and saves it again. Time entries are downloaded by
 * default.
 */
using System;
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
    public class StandardAppDomainSyncManager : AbstractDomainSyncManager
    {
        public StandardAppDomainSyncManager(IEntitySyncManager<Client> clientsSyncManager,
            IEntitySyncManager<Project> projectsSyncManager, IEntitySyncManager<Task> tasksSyncManager,
            IEntitySyncManager<User> usersSyncManager, IEntitySyncManager<TimeEntry> timeEntrySyncManager,
            IAccountSettingsSyncManager accountSettingsSyncManager, ILMTODataClient oDataClient,
            IAccountSettingsService<AccountSetting> accountSettingsService, ILogger logger,
            IEntityService<Client> clientsSyncService, IEntityService<Project> projectsSyncService,
            IEntityService<Task> tasksSyncService, ISoftDeleteableEntityService<TimeEntry> timeEntrySyncService,
            IEntityService<User> usersSyncService,
            IWebRequestExceptionParser exceptionParser, ILocalizationService localizationService,
            IEntitySyncManager<Department> departmentsSyncManager, IAnalyticsService analyticsService,
            IInternetStatusService internetStatusService, IClientSpecificParameters clientSpecificParameters)
            : base(
                clientsSyncManager, projectsSyncManager, tasksSyncManager, usersSyncManager,
                timeEntrySyncManager, accountSettingsSyncManager,
                oDataClient, accountSettingsService, logger, clientsSyncService, projectsSyncService,
                tasksSyncService, timeEntrySyncService, usersSyncService,
                exceptionParser,
                localizationService, departmentsSyncManager, analyticsService, internetStatusService,
                clientSpecificParameters
            )
        {
        }

        /// <summary>
        /// Runs the base validation first. Then, if a user is already stored locally (UserID above
        /// 0), the server settings must belong to that same user, or a localized error naming both
        /// email addresses is thrown. For example, local UserID 7 with server UserID 9 throws,
        /// while a local UserID of 0 accepts any first login.
        /// </summary>
        protected override void ValidateNewAccountSettings(APIEntities.AccountSetting serverSideSetting)
        {
            base.ValidateNewAccountSettings(serverSideSetting);
            var localAccountSettings = AccountSettingsService.Load();
            if ((localAccountSettings.UserID > 0) && (localAccountSettings.UserID != serverSideSetting.UserID))
            {
                throw new Exception(string.Format(
                    PortableResources
                        .This_login_and_password_are_correct__but_belong_to_the_wrong_user___0__instead_of__1__,
                    serverSideSetting.UserEmail, localAccountSettings.UserEmail));
            }
        }

        /// <summary>
        /// Whatever the server sent, the settings returned by the base are forced to SingleUserApp
        /// with GPS disabled. They are saved again so that the stored settings match the returned
        /// object.
        /// </summary>
        protected override async System.Threading.Tasks.Task<DataObjects.AccountSetting> SyncAccountSettings(
            System.Threading.CancellationToken cancellationToken)
        {
            var accountSettings = await base.SyncAccountSettings(cancellationToken);
            accountSettings.MultiUserAppAuthenticationMethod = MultiUserAppAuthenticationMethods.SingleUserApp;
            accountSettings.GPSTrackingMode = GPSTrackingModes.Disabled;
            AccountSettingsService.Save(accountSettings);
            return accountSettings;
        }

        /// <summary>
        /// Always true here; the terminal variant returns false.
        /// </summary>
        public override bool DownloadTimeEntriesByDefault => true;
    }
}
