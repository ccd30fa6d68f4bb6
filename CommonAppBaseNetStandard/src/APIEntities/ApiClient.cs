/*
 * Carries the client fields that ClientApiCollectionProxy copies from a Client before insert,
 * update or delete requests.
 */
using System;
using CommonAppBaseNetStandard.Synchronization;

namespace CommonAppBaseNetStandard.APIEntities
{
   public class ApiClient : IApiCollectionEntity
   {
      public bool Active { get; set; }
      public string Name { get; set; }
      public string Comment { get; set; }
      public int ID { get; set; }
      public DateTime LastChangeTime { get; set; }
   }
}
