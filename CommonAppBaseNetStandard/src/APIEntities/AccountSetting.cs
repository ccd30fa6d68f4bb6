/*
 * Holds account, company and user settings as plain settable properties with no logic of its own,
 * so every value comes from whoever fills the object, such as a deserializer. Permission and
 * feature switches are booleans, and several modes are integer codes.
 */
using System;

namespace CommonAppBaseNetStandard.APIEntities
{
   public class AccountSetting
   {
      public string CompanyName { get; set; }
      public string Subdomain { get; set; }
      public int UserID { get; set; }
      public int DepartmentID { get; set; }
      public string UserFirstName { get; set; }
      public string UserLastName { get; set; }
      public int UserRole { get; set; }
      public string UserEmail { get; set; }
      public bool TaskBillableFlagCanBeOverridden { get; set; }
      public bool BillabilityIsVisible { get; set; }
      public string CustomFieldsConfiguration { get; set; }
      public int FloatingBookingDeadlineDays { get; set; }
      /// <summary>
      /// These dates are nullable, so null means no date is present. The int and bool properties
      /// instead fall back to 0 and false when nothing is assigned.
      /// </summary>
      public DateTime? PendingAccountDeletionDate { get; set; }
      public DateTime? AccountExpirationDate { get; set; }
      public DateTime? CurrentBookingDeadline { get; set; }
      public int BookingDeadlineType { get; set; }
      public int MaxTimeEntryCommentSize { get; set; }
      public int ForbiddenTimeEntryTypes { get; set; }
      public bool MandatoryUpgrade { get; set; }
      public string UserLocale { get; set; }
      public bool ClientAdministrationAllowed { get; set; }
      public bool ProjectAdministrationAllowed { get; set; }
      public bool TaskAdministrationAllowed { get; set; }
      public bool CanReadTimeEntriesForAllUsers { get; set; }
      public bool CanReadTimeEntriesForAllUsersOfSameDepartment { get; set; }
      public bool ProjectsAreAssignedToAllUsersByDefault { get; set; }
      public bool CanWriteTimeEntriesForAllUsers { get; set; }
      public bool CanWriteTimeEntriesForAllUsersOfSameDepartment { get; set; }
      public int CompanyID { get; set; }
      public int MultiUserAppAuthenticationMethod { get; set; }
      public int GPSTrackingMode { get; set; }
      public bool CommentsAreMandatory { get; set; }
      public bool OfferBatchChipcardScanning { get; set; }
      /// <summary>
      /// This is the only property with an initializer, so a new instance, or one deserialized from
      /// data that omits this value, starts with true rather than false.
      /// </summary>
      public bool UseOfflineStopWatch { get; set; } = true;
   }
}
