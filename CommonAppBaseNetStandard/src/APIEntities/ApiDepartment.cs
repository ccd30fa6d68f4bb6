/*
 * Carries the department ID, name and change time that DepartmentApiCollectionProxy sends in write
 * requests.
 */
using System;
using CommonAppBaseNetStandard.Synchronization;

namespace CommonAppBaseNetStandard.APIEntities
{
   public class ApiDepartment : IApiCollectionEntity
   {
      public string Name { get; set; }
      public int ID { get; set; }
      public DateTime LastChangeTime { get; set; }
   }
}
