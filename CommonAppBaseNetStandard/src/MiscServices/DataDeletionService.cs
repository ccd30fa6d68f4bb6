/*
 * Wipes the local database, for a reason the caller supplies, and can keep the account settings
 * across the wipe. The wipe is logged as a warning and sent to analytics before anything is
 * dropped.
 */
using System.Collections.Generic;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.DataObjects;

namespace CommonAppBaseNetStandard.MiscServices
{
    public class DataDeletionService : IDataDeletionService
    {
        private ILMTDB _lmtdb;
        private readonly IAccountSettingsService<AccountSetting> _accountSettingsService;
        private readonly ILogger _logger;
        private readonly IAnalyticsService _analyticsService;

        public DataDeletionService(ILMTDB lmtdb, IAccountSettingsService<AccountSetting> accountSettingsService, ILogger logger, IAnalyticsService analyticsService)
        {
            _lmtdb = lmtdb;
            _accountSettingsService = accountSettingsService;
            _logger = logger;
            _analyticsService = analyticsService;
        }

        public void DeleteAllData(bool perserveAccountSettings, string deletionReason)
        {
            _logger.Warn("Deleting all data in database. Reason: " + deletionReason);
            _analyticsService.TrackEvent("Delete all Data from DB", new Dictionary<string, string>
            {
                {"DeletionReason", deletionReason}
            });
            // The settings must be copied before the tables are dropped, because the drop erases
            // the stored row this copy is taken from.
            var accountSetting = _accountSettingsService.LoadAsClonedObject();
            //Delete all Database data
            _lmtdb.DropAndRecreateAllTables();
            // Clearing the cache after the drop keeps the settings service from handing out the
            // settings that were just deleted.
            _accountSettingsService.ClearCache();
            // When false, the account settings stay empty until something saves new ones.
            if (perserveAccountSettings)
            {
                _accountSettingsService.Save(accountSetting);
            }
        }
    }
}
