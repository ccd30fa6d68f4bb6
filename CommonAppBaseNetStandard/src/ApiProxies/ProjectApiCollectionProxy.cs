/*
 * Binds the shared OData proxy to the Projects collection and converts each Project into an
 * ApiProject before insert, update or delete.
 */
using CommonAppBaseNetStandard.APIEntities;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.Synchronization;

namespace CommonAppBaseNetStandard.ApiProxies
{
   public class ProjectApiCollectionProxy : ApiCollectionProxyBase<Project, ApiProject>
   {
      public ProjectApiCollectionProxy(ILMTODataClient client, ILogger logger) : base(client, logger)
      {
      }

      protected override string TableName => "Projects";

      /// <summary>
      /// Copies all eight fields one to one. ClientID stays nullable, so a project without a client
      /// is sent with a null ClientID, and the assignment strings pass through unchanged.
      /// </summary>
      protected override ApiProject MapToApiCompatibleEntity(Project entity)
      {
         return new ApiProject
                {
                   Name = entity.Name,
                   ID = entity.ID,
                   Comment = entity.Comment,
                   ClientID = entity.ClientID,
                   Active = entity.Active,
                   AssignedTasks = entity.AssignedTasks,
                   AssignedUsers = entity.AssignedUsers,
                   LastChangeTime = entity.LastChangeTime
                };
      }
   }
}
