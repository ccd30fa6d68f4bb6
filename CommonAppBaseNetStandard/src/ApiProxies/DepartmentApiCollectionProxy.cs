/*
 * Binds the shared OData proxy to the Departments collection, sending only the ID, name and change
 * time of each Department in write requests.
 */
using CommonAppBaseNetStandard.APIEntities;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.Synchronization;

namespace CommonAppBaseNetStandard.ApiProxies
{
   public class DepartmentApiCollectionProxy : ApiCollectionProxyBase<Department, ApiDepartment>
   {
      public DepartmentApiCollectionProxy(ILMTODataClient client, ILogger logger) : base(client, logger)
      {
      }

      /// <summary>
      /// This is the remote collection that the base class's filtered loads and counts query.
      /// </summary>
      protected override string TableName => "Departments";

      protected override ApiDepartment MapToApiCompatibleEntity(Department entity)
      {
         return new ApiDepartment
                {
                   ID = entity.ID,
                   Name = entity.Name,
                   LastChangeTime = entity.LastChangeTime
                };
      }
   }
}
