/*
 * Binds the shared OData proxy to the Tasks collection and turns each DataObjects.Task into an
 * ApiTask for write requests.
 */
using CommonAppBaseNetStandard.APIEntities;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.Synchronization;

namespace CommonAppBaseNetStandard.ApiProxies
{
   public class TaskApiCollectionProxy : ApiCollectionProxyBase<DataObjects.Task, ApiTask>
   {
      public TaskApiCollectionProxy(ILMTODataClient client, ILogger logger) : base(client, logger)
      {
      }

      protected override string TableName => "Tasks";

      /// <summary>
      /// Only description, ID, comment, active flag, change time and the Billable flag are copied
      /// into the body of insert, update and delete requests.
      /// </summary>
      protected override ApiTask MapToApiCompatibleEntity(DataObjects.Task entity)
      {
         return new ApiTask
                {
                   Description = entity.Description,
                   ID = entity.ID,
                   Comment = entity.Comment,
                   Active = entity.Active,
                   LastChangeTime = entity.LastChangeTime,
                   Billable = entity.Billable
                };
      }
   }
}
