/*
 * Synchronizes departments between the local store and the server using the generic entity sync
 * base. The only override renames a local department whose name clashes case-insensitively with a
 * server-side one.
 */
using System;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.Synchronization;

namespace CommonAppBaseNetStandard.SyncManagers
{
    public class DepartmentsSyncManager : EntitySyncManagerBase<Department>
    {
        public DepartmentsSyncManager(IApiCollectionProxy<Department> proxy, 
            CommonAppBaseNetStandard.BusinessLayer.IEntityService<Department> entityService, IWebRequestExceptionParser exceptionParser,
            CommonAppBaseNetStandard.MiscServices.ILogger logger, 
            CommonAppBaseNetStandard.BusinessLayer.IAccountSettingsService<AccountSetting> accountSettingsService) : base(proxy, entityService, exceptionParser, logger, accountSettingsService)
        {
        }

        /// <summary>
        /// For example, server "Sales" and local "sales" give the local department "uniqueName"
        /// followed by 9 random characters. Names that differ case-insensitively throw, so the
        /// caller's conflict resolution fails.
        /// </summary>
        protected override void ResolveConflictByUsingRandomDataForClientSideEntity(Department entityChangedOnServerSide, Department conflictingClientSideEntity)
        {
            if (entityChangedOnServerSide.Name.ToLower() == conflictingClientSideEntity.Name.ToLower())
            {
                conflictingClientSideEntity.Name = "uniqueName" + Randomizer.GetRandomString(9);
            }
            else
            {
                throw new Exception("could not find any conflict between server and client side user in ResolveConflictByUsingRandomDataForDepartmentSideEntity.");
            }
        }
    }
}
