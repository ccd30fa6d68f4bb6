// Stand-in for the vendor's EvroTro API server: the entities it serves (wire names as the app's API DTOs have them).
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvroTroServer
{
    public abstract class Entity
    {
        public int ID { get; set; }
        public DateTime LastChangeTime { get; set; }
        [NotMapped] public int CompanyID { get; set; }
    }

    public class Client : Entity
    {
        public string Name { get; set; }
        public string Comment { get; set; }
        public bool Active { get; set; }
    }

    public class Department : Entity
    {
        public string Name { get; set; }
    }

    public class Project : Entity
    {
        public string Name { get; set; }
        public string Comment { get; set; }
        public int? ClientID { get; set; }
        public bool Active { get; set; }
        public string AssignedTasks { get; set; }
        public string AssignedUsers { get; set; }
    }

    public class TaskItem : Entity
    {
        public string Description { get; set; }
        public string Comment { get; set; }
        public bool Active { get; set; }
        public bool Billable { get; set; }
    }

    public class User : Entity
    {
        public string Title { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public bool Active { get; set; }
        public int? DepartmentID { get; set; }
        [NotMapped] public string Password { get; set; }
        [NotMapped] public string ApiKey { get; set; }
        [NotMapped] public string PIN { get; set; }
        [NotMapped] public AccountSetting Settings { get; set; }
    }

    public class TimeEntry : Entity
    {
        public Guid ClientSideID { get; set; }
        public int TypeID { get; set; }
        public int UserID { get; set; }
        public int ProjectID { get; set; }
        public int? TaskID { get; set; }
        public string Comment { get; set; }
        public bool Billable { get; set; }
        public bool Locked { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public string Custom1 { get; set; }
        public string Custom2 { get; set; }
        public string Custom3 { get; set; }
        public string Custom4 { get; set; }
        public string Custom5 { get; set; }
        public string Custom6 { get; set; }
        public string Custom7 { get; set; }
        public string Custom8 { get; set; }
        public string Custom9 { get; set; }
        public string Custom10 { get; set; }
        public string Custom11 { get; set; }
        public string Custom12 { get; set; }
        public string Custom13 { get; set; }
        public string Custom14 { get; set; }
        public string Custom15 { get; set; }
        public double StartTimeLongitude { get; set; }
        public double StartTimeLatitude { get; set; }
        public double StartTimeAccuracy { get; set; }
        public double EndTimeLongitude { get; set; }
        public double EndTimeLatitude { get; set; }
        public double EndTimeAccuracy { get; set; }
        public int StartTimePositionStatus { get; set; }
        public int EndTimePositionStatus { get; set; }
        public int StopWatchCertificationStatus { get; set; }
        public string RSSTitle { get; set; }
        public string RSSAuthorName { get; set; }
        public string RSSSummary { get; set; }
        // Seed only: the entry lies DaysAgo days before today, From..To as times of day.
        [NotMapped] public int DaysAgo { get; set; }
        [NotMapped] public TimeSpan From { get; set; }
        [NotMapped] public TimeSpan To { get; set; }
    }

    public class Company
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Subdomain { get; set; }
        // false: the customer account is disabled, its users' requests are refused
        public bool Active { get; set; }
    }

    // What GET AccountSettings answers for the API key's user; company and user fields are filled in by the server.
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
        public bool UseOfflineStopWatch { get; set; }
    }

    public class ChangesDigest
    {
        public int TotalProjects { get; set; }
        public int ChangedProjects { get; set; }
        public int TotalClients { get; set; }
        public int ChangedClients { get; set; }
        public int TotalTasks { get; set; }
        public int ChangedTasks { get; set; }
        public int TotalUsers { get; set; }
        public int ChangedUsers { get; set; }
        public int ChangedTimeEntries { get; set; }
        public string DeletedTimeEntryIDs { get; set; }
        public DateTime CurrentServerTime { get; set; }
    }

    // A refused request; the error middleware writes it as an XML m:error with the reason phrase of Status.
    public class ApiError : Exception
    {
        public ApiError(int status, string code, string message) : base(message)
        {
            Status = status;
            Code = code;
        }

        public int Status { get; }
        public string Code { get; }
    }
}

namespace EvroTroServer
{
    // Reads DateTimes with any offset as local time; one that falls outside DateTime's range (0001-01-01 with a positive offset) reads as MinValue.
    public class LenientDateTimeConverter : System.Text.Json.Serialization.JsonConverter<DateTime>
    {
        public static readonly System.Text.Json.JsonSerializerOptions Options = new System.Text.Json.JsonSerializerOptions { Converters = { new LenientDateTimeConverter() } };

        public override DateTime Read(ref System.Text.Json.Utf8JsonReader reader, Type typeToConvert, System.Text.Json.JsonSerializerOptions options)
        {
            var text = reader.GetString();
            try
            {
                return DateTimeOffset.Parse(text, System.Globalization.CultureInfo.InvariantCulture).LocalDateTime;
            }
            catch (ArgumentOutOfRangeException)
            {
                return DateTime.MinValue;
            }
            catch (FormatException)
            {
                return DateTime.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        public override void Write(System.Text.Json.Utf8JsonWriter writer, DateTime value, System.Text.Json.JsonSerializerOptions options)
        {
            writer.WriteStringValue(value);
        }
    }
}
