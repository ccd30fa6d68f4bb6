/*
 * Binds the shared OData proxy to the Users collection and maps each User to an ApiUser for
 * insert, update and delete requests.
 */
using CommonAppBaseNetStandard.APIEntities;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.Synchronization;

namespace CommonAppBaseNetStandard.ApiProxies
{
   public class UserApiCollectionProxy : ApiCollectionProxyBase<User, ApiUser>
   {
      public UserApiCollectionProxy(ILMTODataClient client, ILogger logger) : base(client, logger)
      {
      }

      protected override string TableName => "Users";

      /// <summary>
      /// Sends title, first and last name, email, ID, active flag and change time; nothing else
      /// from User is copied into the request body.
      /// </summary>
      protected override ApiUser MapToApiCompatibleEntity(User entity)
      {
         return new ApiUser
                {
                   Title = entity.Title,
                   FirstName = entity.FirstName,
                   LastName = entity.LastName,
                   Email = entity.Email,
                   ID = entity.ID,
                   Active = entity.Active,
                   LastChangeTime = entity.LastChangeTime
                };
      }
   }
}
