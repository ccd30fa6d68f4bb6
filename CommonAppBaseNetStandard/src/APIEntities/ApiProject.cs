/*
 * Carries the project fields that ProjectApiCollectionProxy copies from a Project for insert,
 * update and delete requests.
 */
using System;
using CommonAppBaseNetStandard.Synchronization;

namespace CommonAppBaseNetStandard.APIEntities
{
   public class ApiProject : IApiCollectionEntity
   {
      /// <summary>
      /// Assigned tasks and users travel as plain strings copied unchanged from the Project, and
      /// nothing here parses them.
      /// </summary>
      public string AssignedTasks { get; set; }
      public string AssignedUsers { get; set; }

      /// <summary>
      /// Active = 1, Inactive = 0
      /// </summary>
      public bool Active { get; set; }

      /// <summary>
      /// optional
      /// </summary>
      public int? ClientID { get; set; }

      public string Comment { get; set; }
      public string Name { get; set; }
      public DateTime LastChangeTime { get; set; }
      public int ID { get; set; }
   }
}
