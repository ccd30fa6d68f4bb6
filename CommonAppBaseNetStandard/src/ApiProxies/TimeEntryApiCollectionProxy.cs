/*
 * Binds the shared OData proxy to the TimeEntries collection for DataObjects.TimeEntry objects.
 */
using CommonAppBaseNetStandard.APIEntities;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.Synchronization;
using DataObjects = CommonAppBaseNetStandard.DataObjects;

namespace CommonAppBaseNetStandard.ApiProxies
{
   public class TimeEntryApiCollectionProxy : ApiCollectionProxyBase<DataObjects.TimeEntry, ApiTimeEntry>
   {
      public TimeEntryApiCollectionProxy(ILMTODataClient client, ILogger logger) : base(client, logger)
      {
      }

      protected override string TableName => "TimeEntries";

      /// <summary>
      /// Field mapping is delegated to ApiTimeEntry.FromTimeEntry, so what gets sent is changed
      /// there rather than here.
      /// </summary>
      protected override ApiTimeEntry MapToApiCompatibleEntity(DataObjects.TimeEntry entity)
      {
         return ApiTimeEntry.FromTimeEntry(entity);
      }
   }
}
