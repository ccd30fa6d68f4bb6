/*
 * Pulls the account's settings from the server, merges them into the locally stored account
 * setting, saves it and returns it. SynchronizeAsync first downloads through DownloadAsync, then
 * loads the local record from the settings service. Before copying server values over, it compares
 * the stored role with the server's role and sets resync flags when they differ. It then
 * overwrites the server-owned fields, applies the stop-watch rules for this client build, and
 * persists the record with Save.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CommonAppBaseNetStandard.APIEntities;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Enums;
using CommonAppBaseNetStandard.Extensions;
using CommonAppBaseNetStandard.Synchronization;
using CommonAppBaseNetStandard.UI;

namespace CommonAppBaseNetStandard.SyncManagers
{
    public class AccountSettingsSyncManager : IAccountSettingsSyncManager
    {
        /// <summary>
        /// Source of the server-side account setting; DownloadAsync reads through it.
        /// </summary>
        private readonly IAccountSettingApiCollectionProxy<APIEntities.AccountSetting> _proxy;
        /// <summary>
        /// Loads and saves the single local account setting that SynchronizeAsync mutates and
        /// returns.
        /// </summary>
        private readonly IAccountSettingsService<DataObjects.AccountSetting> _settingsService;
        /// <summary>
        /// Its OnlySupportOfflineStopWatch flag decides which stop-watch and chip-card settings are
        /// taken from the server.
        /// </summary>
        private readonly IClientSpecificParameters _clientSpecificParameters;

        public AccountSettingsSyncManager(IAccountSettingApiCollectionProxy<APIEntities.AccountSetting> proxy, 
            IAccountSettingsService<DataObjects.AccountSetting> settingsService,
            IClientSpecificParameters clientSpecificParameters)
        {
            _proxy = proxy;
            _settingsService = settingsService;
            _clientSpecificParameters = clientSpecificParameters;
        }

        /// <summary>
        /// Cancellation is checked only before the download and is passed into the proxy call; once
        /// the server data has arrived, the merge and save run to the end.
        /// </summary>
        public async Task<DataObjects.AccountSetting> SynchronizeAsync(CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var accountSettingOnServerSide = await DownloadAsync(cancellationToken);
            var accountSetting = _settingsService.Load();
            if ((int)accountSetting.AccessRights != accountSettingOnServerSide.UserRole)
            {
                accountSetting.ForceMoreComprehensiveTimeEntryReSyncOnNextSync = true;
                accountSetting.ForceSuccessfulSyncBeforeAppCanBeUsedForReports = true;
                accountSetting.ForceFullUsersReSyncOnNextSync = true;
            }

            if (!accountSetting.CanReadTimeEntriesForAllUsersOfSameDepartment && !accountSetting.CanReadTimeEntriesForAllUsers)
            {
                accountSetting.TeamTimeEntryReportsEnabled = false;
            }            
            
            if (!accountSetting.CanWriteTimeEntriesForAllUsersOfSameDepartment && !accountSetting.CanWriteTimeEntriesForAllUsers)
            {
                accountSetting.TeamTimeEntryCreationEnabled = false;
            }

            accountSetting.UserEmail = accountSettingOnServerSide.UserEmail;
            accountSetting.Subdomain = accountSettingOnServerSide.Subdomain;
            accountSetting.CompanyName = accountSettingOnServerSide.CompanyName;
            accountSetting.CompanyID = accountSettingOnServerSide.CompanyID;
            accountSetting.DepartmentID = accountSettingOnServerSide.DepartmentID;
            accountSetting.UserFirstName = accountSettingOnServerSide.UserFirstName;
            accountSetting.Subdomain = accountSettingOnServerSide.Subdomain;
            accountSetting.UserLastName = accountSettingOnServerSide.UserLastName;
            accountSetting.AccessRights = (AccessorRoles) accountSettingOnServerSide.UserRole;
            // A null CurrentBookingDeadline from the server gives a null local deadline through
            // the null-conditional call.
            accountSetting.BookingDeadlineAtLastSynchronizationTime = accountSettingOnServerSide.CurrentBookingDeadline?.ToLocalDateTime();
            accountSetting.AccountExpirationDate = accountSettingOnServerSide.AccountExpirationDate;
            accountSetting.FloatingBookingDeadlineDays = accountSettingOnServerSide.FloatingBookingDeadlineDays;
            accountSetting.BookingDeadlineType = (BookingDeadlinePolicies) accountSettingOnServerSide.BookingDeadlineType;
            accountSetting.CustomFieldsConfiguration = accountSettingOnServerSide.CustomFieldsConfiguration;
            accountSetting.PendingAccountDeletionDate = accountSettingOnServerSide.PendingAccountDeletionDate;
            accountSetting.UserID = accountSettingOnServerSide.UserID;
            accountSetting.MaxTimeEntryCommentSize = accountSettingOnServerSide.MaxTimeEntryCommentSize;
            accountSetting.ForbiddenTimeEntryTypes = accountSettingOnServerSide.ForbiddenTimeEntryTypes;
            accountSetting.MandatoryUpgrade = accountSettingOnServerSide.MandatoryUpgrade;
            accountSetting.UserLocale = accountSettingOnServerSide.UserLocale;
            accountSetting.BillabilityIsVisible = accountSettingOnServerSide.BillabilityIsVisible;
            accountSetting.TaskBillableFlagCanBeOverridden = accountSettingOnServerSide.TaskBillableFlagCanBeOverridden;

            accountSetting.ClientAdministrationAllowed = accountSettingOnServerSide.ClientAdministrationAllowed;
            accountSetting.ProjectAdministrationAllowed = accountSettingOnServerSide.ProjectAdministrationAllowed;
            accountSetting.TaskAdministrationAllowed = accountSettingOnServerSide.TaskAdministrationAllowed;

            accountSetting.CanReadTimeEntriesForAllUsers = accountSettingOnServerSide.CanReadTimeEntriesForAllUsers;
            accountSetting.CanReadTimeEntriesForAllUsersOfSameDepartment = accountSettingOnServerSide.CanReadTimeEntriesForAllUsersOfSameDepartment;

            accountSetting.ProjectsAreAssignedToAllUsersByDefault = accountSettingOnServerSide.ProjectsAreAssignedToAllUsersByDefault;

            accountSetting.CanWriteTimeEntriesForAllUsers = accountSettingOnServerSide.CanWriteTimeEntriesForAllUsers;
            accountSetting.CanWriteTimeEntriesForAllUsersOfSameDepartment = accountSettingOnServerSide.CanWriteTimeEntriesForAllUsersOfSameDepartment;
            accountSetting.GPSTrackingMode = (GPSTrackingModes) accountSettingOnServerSide.GPSTrackingMode;
            accountSetting.CommentsAreMandatory = accountSettingOnServerSide.CommentsAreMandatory;

            // When the build is not limited to the offline stop-watch, the server decides
            // UseOfflineStopWatch and batch chip-card scanning is always off. Otherwise the
            // offline stop-watch is forced on and the server decides batch scanning.
            if (!_clientSpecificParameters.OnlySupportOfflineStopWatch)
            {
                accountSetting.UseOfflineStopWatch = accountSettingOnServerSide.UseOfflineStopWatch;
                accountSetting.OfferBatchChipcardScanning = false;
            }
            else
            {
                accountSetting.UseOfflineStopWatch = true;
                accountSetting.OfferBatchChipcardScanning = accountSettingOnServerSide.OfferBatchChipcardScanning;
            }

            // The server's authentication method is adopted only while the local value is NotSet.
            // After any other value is stored locally, later syncs leave it unchanged.
            if (accountSetting.MultiUserAppAuthenticationMethod == MultiUserAppAuthenticationMethods.NotSet)
            {
                accountSetting.MultiUserAppAuthenticationMethod =
                    (MultiUserAppAuthenticationMethods) accountSettingOnServerSide.MultiUserAppAuthenticationMethod;
            }


            // Persists every change above in one save; the same instance is then returned to the
            // caller.
            _settingsService.Save(accountSetting);

            return accountSetting;
        }

        /// <summary>
        /// Passes the proxy's result through unchanged. SynchronizeAsync calls it, and callers can
        /// also use it to read the server settings without touching local storage.
        /// </summary>
        public async Task<APIEntities.AccountSetting> DownloadAsync(CancellationToken cancellationToken)
        {
            return await _proxy.LoadAsync(cancellationToken);
        }
    }
}
