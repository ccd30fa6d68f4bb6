/*
 * Binds the shared OData proxy to the Clients collection and maps each local Client to an
 * ApiClient carrying only name, ID, comment, active flag and change time.
 */
using CommonAppBaseNetStandard.APIEntities;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.Synchronization;

namespace CommonAppBaseNetStandard.ApiProxies
{
   public class ClientApiCollectionProxy : ApiCollectionProxyBase<Client, ApiClient>
   {
      public ClientApiCollectionProxy(ILMTODataClient client, ILogger logger) : base(client, logger)
      {
      }

      /// <summary>
      /// This collection name is used by the base class's filtered query, count and paging calls.
      /// </summary>
      protected override string TableName => "Clients";

      protected override ApiClient MapToApiCompatibleEntity(Client entity)
      {
         return new ApiClient
                {
                   Name = entity.Name,
                   ID = entity.ID,
                   Comment = entity.Comment,
                   Active = entity.Active,
                   LastChangeTime = entity.LastChangeTime
                };
      }
   }
}
