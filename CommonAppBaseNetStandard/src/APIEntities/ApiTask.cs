/*
 * Carries the task fields, including the Billable flag, that TaskApiCollectionProxy copies from a
 * DataObjects.Task for insert, update and delete requests.
 */
using System;
using CommonAppBaseNetStandard.Synchronization;

namespace CommonAppBaseNetStandard.APIEntities
{
   public class ApiTask : IApiCollectionEntity
   {
      public bool Active { get; set; }

      public string Description { get; set; }

      public bool Billable { get; set; }

      public string Comment { get; set; }

      public int ID { get; set; }

      public DateTime LastChangeTime { get; set; }
   }
}
