/*
 * Holds one account's settings and client state: company and user details, login credentials,
 * server-granted permissions, synchronization bookkeeping, remembered input values and prompt
 * counters. Most members are plain stored values, while a few read-only properties derive flags
 * from them, such as whether team time entries must be downloaded or whether the user may read or
 * write other users' entries. The custom fields configuration string is parsed lazily into a
 * cached container, and setting the string clears that cache so the next read parses it again. Two
 * ID lists are stored as comma-separated strings and exposed as integer sequences that are never
 * empty when read.
 */
using System;
using System.Linq;
using CommonAppBaseNetStandard.Enums;
using CommonAppBaseNetStandard.Extensions;
using CommonAppBaseNetStandard.Helper;
using CommonAppBaseNetStandard.Model;
using CommonAppBaseNetStandard.UI;
using Newtonsoft.Json;

namespace CommonAppBaseNetStandard.DataObjects
{
    public class AccountSetting
    {
        /// <summary>
        /// Identifies the main tab that was selected last; LastSelectedTabType below defaults to
        /// TimeEntries.
        /// </summary>
        public enum LastSelectedTabIndexType
        {
            StopWatch,
            TimeEntries,
            Admin,
            Reporting
        }

        private string _customFieldsConfiguration;
        private int[] _lastSelectedUserIDs;
        /// <summary>
        /// Until the setter first runs, this field keeps its initializer value, whose Kind is
        /// Unspecified; after any assignment the stored Kind is always Local.
        /// </summary>
        private DateTime _lastSynchronizationTimeOnServer = new DateTime(2000, 1, 1);

        public bool TeamTimeEntryCreationEnabled { get; set; }

        public bool TeamTimeEntryReportsEnabled { get; set; }

        /// <summary>
        /// True when either team creation or team reports are enabled; false only when both flags
        /// are off.
        /// </summary>
        public bool TeamTimeEntriesShouldBeDownloaded
        {
            get { return TeamTimeEntryCreationEnabled || TeamTimeEntryReportsEnabled; }
        }

        public int UserID { get; set; }

        [SQLite.MaxLength(80)]
        public string CompanyName { get; set; }

        public int CompanyID { get; set; }

        [SQLite.MaxLength(50)]
        public string Subdomain { get; set; }

        [SQLite.MaxLength(80)]
        public string UserFirstName { get; set; }

        [SQLite.MaxLength(80)]
        public string UserLastName { get; set; }

        [SQLite.MaxLength(80)]
        public string UserEmail { get; set; }

        public DateTime? LastFullSyncWithoutAnyErrorsServerTime { get; set; }

        public bool BillabilityIsVisible { get; set; }

        public bool TaskBillableFlagCanBeOverridden { get; set; }

        public int? FloatingBookingDeadlineDays { get; set; }

        public BookingDeadlinePolicies BookingDeadlineType { get; set; }

        public DateTime? PendingAccountDeletionDate { get; set; }

        public DateTime? AccountExpirationDate { get; set; }

        public int ForbiddenTimeEntryTypes { get; set; }

        public bool MandatoryUpgrade { get; set; }

        [SQLite.MaxLength(4)]
        public string UserLocale { get; set; }

        public bool ClientAdministrationAllowed { get; set; }

        public bool ProjectAdministrationAllowed { get; set; }

        public bool TaskAdministrationAllowed { get; set; }

        public AccessorRoles AccessRights { get; set; }

        public DateTime LastSynchronizationTimeOnServer
        {
            get { return _lastSynchronizationTimeOnServer; }
            set
            {
                // Rebuilds the value from its calendar fields with Kind set to Local and does not
                // convert time zones, so a UTC input of 10:30:00.250 is stored as local
                // 10:30:00.250. Ticks finer than one millisecond are dropped.
                _lastSynchronizationTimeOnServer = new DateTime(value.Year, value.Month, value.Day,
                    value.Hour, value.Minute, value.Second, value.Millisecond, DateTimeKind.Local);
            }
        }


        [SQLite.MaxLength(50)]
        public string Password { get; set; }

        public bool SubdomainRequired { get; set; }

        public DateTime LastClientSideSynchronizationTime { get; set; }

        public DateTime LastAutoSynchronizationAttemptedClientSideTime { get; set; }

        [SQLite.MaxLength(100)]
        public string HostNameOnLastSync { get; set; }

        /// <summary>
        /// Example: with the failure flag false, an empty password and a non-empty ApiKey, the
        /// result is true; with the failure flag true, it is false whatever credentials are set.
        /// </summary>
        public bool LoginDataOK
        {
            get
            {
                // Password and UserEmail are checked with IsNothing, but ApiKey with
                // string.IsNullOrEmpty; either both email and password or the API key are enough.
                return !LoginWithCurrentCredentialsHasFailed &&
                       ((!Password.IsNothing() && !UserEmail.IsNothing()) ||
                        !string.IsNullOrEmpty(ApiKey));
            }
        }

        /// <summary>
        /// While this is true, LoginDataOK reports false regardless of the stored password, email
        /// or API key.
        /// </summary>
        public bool LoginWithCurrentCredentialsHasFailed { get; set; }

        public string CustomFieldsConfiguration
        {
            get { return _customFieldsConfiguration; }
            set
            {
                _customFieldsConfiguration = value;
                // Clearing the cache makes the next CustomFields read parse the new string instead
                // of returning descriptions built from the old one.
                CachedCustomFieldDescriptions = null;
            }
        }

        public int[] LastSelectedUserIDs
        {
            get
            {
                // With nothing stored, a new one-element array holding the current UserID is
                // returned, so with UserID 42 the result is {42}. Assigning null restores this
                // fallback.
                return _lastSelectedUserIDs ?? new[] {UserID};
            }
            set
            {
                _lastSelectedUserIDs = value;
            }
        }

        [JsonIgnore]
        public ClientSideCustomFieldDescriptionsContainer CustomFields
        {
            get
            {
                // The parsed container is cached, so later reads return the same object until the
                // CustomFieldsConfiguration setter or a direct assignment to
                // CachedCustomFieldDescriptions resets it.
                if (CachedCustomFieldDescriptions == null)
                {
                    if (CustomFieldsConfiguration != null)
                    {
                        CachedCustomFieldDescriptions =
                            ClientSideCustomFieldDescriptionsContainer.Deserialize(CustomFieldsConfiguration);
                    }
                    else
                    {
                        // A null configuration string yields a blank-state container, which is
                        // cached just like a parsed one.
                        CachedCustomFieldDescriptions = ClientSideCustomFieldDescriptionsContainer.InitBlankState();
                    }
                }
                return CachedCustomFieldDescriptions;
            }
        }

        [SQLite.MaxLength(2048)]
        public string LastSynchronizationErrorMessage { get; set; }

        public int LastProjectID { get; set; }

        public int LastTaskID { get; set; }

        public string LastTimeEntryCustom1Value { get; set; }

        public string LastTimeEntryCustom2Value { get; set; }

        public string LastTimeEntryCustom3Value { get; set; }

        public string LastTimeEntryCustom4Value { get; set; }

        public string LastTimeEntryCustom5Value { get; set; }

        public string LastTimeEntryCustom6Value { get; set; }

        public string LastTimeEntryCustom7Value { get; set; }

        public string LastTimeEntryCustom8Value { get; set; }

        public string LastTimeEntryCustom9Value { get; set; }

        public string LastTimeEntryCustom10Value { get; set; }

        public string LastTimeEntryCustom11Value { get; set; }

        public string LastTimeEntryCustom12Value { get; set; }

        public string LastTimeEntryCustom13Value { get; set; }

        public string LastTimeEntryCustom14Value { get; set; }

        public string LastTimeEntryCustom15Value { get; set; }

        public bool HintShownNoSwipeInOfflineMode { get; set; }

        public int OneDayDateChangesPerformed { get; set; }

        public string ApiKey { get; set; }

        public DateTime? BookingDeadlineAtLastSynchronizationTime { get; set; }

        public DateTime LastBreakStartTime { get; set; }

        public DateTime LastBreakEndTime { get; set; }

        public DateTime? AppStartTime { get; set; }

        /// <summary>
        /// Excluded from SQLite storage; it is filled on demand by CustomFields and reset when the
        /// configuration string changes.
        /// </summary>
        [SQLite.Ignore]
        public ClientSideCustomFieldDescriptionsContainer CachedCustomFieldDescriptions { get; set; }

        public bool ClientSideTimeWasDifferentFromServer { get; set; }

        public int TimeEntriesCreated { get; set; }

        public bool AlreadyRatedApp { get; set; }

        public DateTime DontPromptForReviewUntil { get; set; }

        public bool NeverPromptForReviewAgain { get; set; }

        public TimeEntryType LastTimeEntryType { get; set; } = TimeEntryType.StartEnd;

        public int TimeEntryHistorySizeDays { get; set; }

        [SQLite.Ignore]
        public DateTime EarliestDayWithCachedTimeEntries
        {
            get
            {
                // Counts back from today's local date at midnight: with TimeEntryHistorySizeDays
                // set to 30, the result is midnight 30 days before today, and with 0 it is today
                // at midnight.
                return DateTime.Today.AddDays(-TimeEntryHistorySizeDays);
            }
        }

        public bool DownloadTimeEntries { get; set; } = true;

        public GPSTrackingModes GPSTrackingMode { get; set; }

        public bool OnboardingInProgress { get; set; }

        public string LastCreatedTimeEntryIDString { get; set; }

        [Helper.NotMapped]
        public System.Collections.Generic.IEnumerable<int> LastCreatedTimeEntryIDs
        {
            get
            {
                // Splits on commas, drops empty pieces and parses each one with int.Parse, which
                // throws on a non-numeric piece. Example: "3,,7" gives [3, 7], and a null string
                // gives [0].
                var ids = LastCreatedTimeEntryIDString?.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList() ??
                          new System.Collections.Generic.List<int> { 0 };
                // An empty string or one holding only commas parses to no items, so a 0 is added
                // and the result always has at least one element.
                if (!ids.Any())
                    ids.Add(0);
                return ids;
            }
            set
            {
                // An empty sequence is stored as an empty string, which the getter reads back as
                // [0].
                LastCreatedTimeEntryIDString = string.Join(",", value);
            }
        }

        public string TimeEntryToHighlightIDString { get; set; }

        [Helper.NotMapped]
        public System.Collections.Generic.IEnumerable<int> TimeEntryToHighlightIDs
        {
            get
            {
                // Same parsing and [0] fallback as LastCreatedTimeEntryIDs, applied to
                // TimeEntryToHighlightIDString.
                var ids = TimeEntryToHighlightIDString?.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList() ??
                          new System.Collections.Generic.List<int> { 0 };
                if (!ids.Any())
                    ids.Add(0);
                return ids;
            }
            set
            {
                TimeEntryToHighlightIDString = string.Join(",", value);
            }
        }

        public bool ForceAccountSettingsSyncOnNextFullSync { get; set; }

        public bool ForceNonMinimalisticSyncOnNextSync { get; set; }

        public DateTime LastSilentRefreshSyncErrorNotificationTime { get; set; }

        public int NumResourcesWithSyncErrors { get; set; }

        public MultiUserAppAuthenticationMethods MultiUserAppAuthenticationMethod { get; set; }

        public bool CanWriteTimeEntriesForAllUsers { get; set; }

        public bool CanWriteTimeEntriesForAllUsersOfSameDepartment { get; set; }

        public bool CanReadTimeEntriesForAllUsers { get; set; }

        public bool CanReadTimeEntriesForAllUsersOfSameDepartment { get; set; }

        public bool CanWriteTimeEntriesForAnyOtherUsers {
            get  {
                // True if either the all-users or the same-department write permission is set.
                return CanWriteTimeEntriesForAllUsers || CanWriteTimeEntriesForAllUsersOfSameDepartment;
            }
        }

        public bool CanReadTimeEntriesForAnyOtherUsers
        {
            get
            {
                // True if either the all-users or the same-department read permission is set.
                return CanReadTimeEntriesForAllUsers || CanReadTimeEntriesForAllUsersOfSameDepartment;
            }
        }

        public bool CanChangeTimeEntriesRetroactively
        {
            get
            {
                // Returns true for any ForbiddenTimeEntryTypes value other than exactly 6; when
                // the value is 6, only the CompanyAdmin access role still allows retroactive
                // changes.
                return ForbiddenTimeEntryTypes != 6 || AccessRights == AccessorRoles.CompanyAdmin;
            }
        }

        public int DepartmentID { get; set; }

        public bool ProjectsAreAssignedToAllUsersByDefault { get; set; }

        public bool ForceMoreComprehensiveTimeEntryReSyncOnNextSync { get; set; }

        public bool ForceFullUsersReSyncOnNextSync { get; set; }

        public bool ForceFullClientsReSyncOnNextSync { get; set; }

        public bool ForceFullProjectsReSyncOnNextSync { get; set; }

        public bool ForceFullTasksReSyncOnNextSync { get; set; }

        public bool ForceSuccessfulSyncBeforeAppCanBeUsedForReports { get; set; }

        public DateTime HighlightTimeEntriesUntil { get; set; }

        public int HintMessagesShown { get; set; }

        public bool BetaTestSurveyFilledOut { get; set; }

        public DateTime LastTimeAskedForBetaTestSurveyParticipation { get; set; }

        public DateTime LastDateAppWasStarted { get; set; }

        public DateTime FirstDateAppWasStarted { get; set; }

        public int NumAppStartsOnDifferentDates { get; set; }

        public int TotalTimesAskedForBetaTestSurveyParticipation { get; set; }

        public string SemiUniqueClientID { get; set; }

        public bool ForceExplicitSyncAsSoonAsPossible { get; set; }

        public bool TimeEntryListShowsOnlyMyTimeEntries { get; set; } = true;

        public bool AutoFillLoginCredentialsWithMobileDevAccount { get; set; }

        public int NumSynchronizations { get; set; }

        public bool ClientIsUsingDownloadedDatabase { get; set; }

        public LastSelectedTabIndexType LastSelectedTabType { get; set; } = LastSelectedTabIndexType.TimeEntries;

        public bool CommentsAreMandatory { get; set; }

        public bool UseOfflineStopWatch { get; set; } = true;

        public int? OverriddenTimeEntryHistoryDays { get; set; }

        public bool OfferBatchChipcardScanning { get; set; }

        public bool LegacyDataHasBeenImported { get; set; }

        public bool UserHasAcceptedSubmittingReview { get; set; }

        public DateTime? NextRemindUserOfReviewDate { get; set; }

        public int MaxTimeEntryCommentSize { get; set; } = 1500;

        public bool? UserEnteredThatTheyLikeTheApp { get; set; }
    }
}
