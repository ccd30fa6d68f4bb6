/*
 * Keeps local time entries on top of a soft-deletable entity service. It covers copying an entry
 * as a running timer, splitting an entry around a break, confirmed deletion, GPS stamping and
 * summary queries. Account settings are shared state: they supply permissions and GPS mode, and
 * they store the last created IDs and a two-second highlight list that GetTimeEntrySummaries reads
 * back. Every write permission check goes through IsTimeEntryWriteable. The add and update hooks
 * stamp client-side GUIDs, halt running stopwatches, and set or downgrade certification and
 * position status. Summary lists pass through FilterHiddenEntities, which limits them to the
 * user's own entries or the same department unless the account may read entries of all users.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Enums;
using CommonAppBaseNetStandard.EntityServices.Base;
using CommonAppBaseNetStandard.Exceptions;
using CommonAppBaseNetStandard.Extensions;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.Interfaces;
using CommonAppBaseNetStandard.Localized;
using CommonAppBaseNetStandard.Model;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.PlatformServices;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.Synchronization;
using CommonAppBaseNetStandard.UI;
using FluentValidation;
using Task = System.Threading.Tasks.Task;

#nullable enable
namespace CommonAppBaseNetStandard.EntityServices
{
    /// <summary>
    /// Implements ITimeEntriesEntityService for TimeEntry and owns the stopwatch service chosen at
    /// construction.
    /// </summary>
    public class TimeEntriesEntityService : AbstractSoftDeletableEntityService<TimeEntry>, ITimeEntriesEntityService
    {
        /// <summary>
        /// Used for the break-split confirmation, delete confirmation, success messages and the
        /// error shown by DoIfTimeEntryIsWriteable.
        /// </summary>
        private readonly IMyUserDialogs _userDialogs;
        /// <summary>
        /// Loaded again on almost every call rather than cached, so a permission or setting change
        /// takes effect on the next operation.
        /// </summary>
        private readonly IAccountSettingsService<AccountSetting> _accountSettingsService;
        /// <summary>
        /// Receives the creation event after local adds and the performance report from
        /// FilterHiddenEntities.
        /// </summary>
        private readonly IAnalyticsService _analyticsService;
        /// <summary>
        /// Used only as a fallback in FilterHiddenEntities when summary rows arrive without a User
        /// object.
        /// </summary>
        private readonly IRepository<User> _usersRepository;
        /// <summary>
        /// Bulk source for Project references that AssertAllTimeEntriesAreLinkedToActiveResources
        /// fills in before the active check.
        /// </summary>
        private readonly IRepository<Project> _projectsRepository;
        /// <summary>
        /// Looked up per entry when a new time entry lacks its Task reference.
        /// </summary>
        private readonly IRepository<DataObjects.Task> _tasksRepository;
        /// <summary>
        /// Supplies the extrapolated booking deadline used by IsTimeEntryWriteable and
        /// IsBeforeBookingDeadline.
        /// </summary>
        private readonly IBookingDeadlineService _bookingDeadlineService;
        /// <summary>
        /// Its flags decide whether stopwatches may run in parallel and whether new stopwatches get
        /// certified.
        /// </summary>
        private readonly IClientSpecificParameters _clientSpecificParameters;
        /// <summary>
        /// Field descriptions read by NullifySummableCustomFields to decide which of the fifteen
        /// Custom slots are summable and what their reset value is.
        /// </summary>
        private readonly ClientSideCustomFieldDescriptionsContainer _customFields;
        /// <summary>
        /// Asked for a cached position no older than 15 seconds when stopwatches are started or
        /// stopped.
        /// </summary>
        private readonly IGPSService _gpsService;
        /// <summary>
        /// Notified once per locally created batch in OnAfterEntitiesAdded.
        /// </summary>
        private IUserReviewService _userReviewService;

        /// <summary>
        /// Stores the collaborators and picks the stopwatch implementation once. lmtOdataClient is
        /// passed only to the online variant. StopWatchService has no setter, so a later change to
        /// UseOfflineStopWatch does not affect an existing instance.
        /// </summary>
        public TimeEntriesEntityService(IRepository<TimeEntry> repository, IEntityValidator<TimeEntry> validator, IAccountSettingsService<AccountSetting> accountSettingsService, IBookingDeadlineService bookingDeadlineService, ILogger logger, ClientSideCustomFieldDescriptionsContainer customFieldDescriptions, IClientSpecificParameters clientSpecificParameters, IGPSService gpsService, IMyUserDialogs userDialogs, IAnalyticsService analyticsService, IRepository<User> usersRepository, EntityIDUpdatePublisher entityIDUpdatePublisher, IRepository<Project> projectsRepository, IRepository<DataObjects.Task> tasksRepository, ILMTODataClient lmtOdataClient, IUserReviewService userReviewService) : base(repository, validator, logger, entityIDUpdatePublisher)
        {
            _accountSettingsService = accountSettingsService;
            _bookingDeadlineService = bookingDeadlineService;
            _customFields = customFieldDescriptions;
            _clientSpecificParameters = clientSpecificParameters;
            _gpsService = gpsService;
            _analyticsService = analyticsService;
            _usersRepository = usersRepository;
            _projectsRepository = projectsRepository;
            _tasksRepository = tasksRepository;
            _userReviewService = userReviewService;
            _userDialogs = userDialogs;
            // Both variants receive this service instance, so the stopwatch service works through
            // this class for its entries.
            if (_accountSettingsService.Load().UseOfflineStopWatch)
                StopWatchService = new OfflineStopWatchService(this, accountSettingsService, userDialogs);
            else
                StopWatchService = new OnlineStopWatchService(this, accountSettingsService, userDialogs, lmtOdataClient);
        }

        /// <summary>
        /// Resolves the first ID recorded as last created and loads it with related entities, or
        /// returns null when that row no longer exists locally.
        /// </summary>
        public TimeEntry? LastCreatedTimeEntry
        {
            get
            {
                // First() throws on an empty list, so this relies on OnAfterEntitiesAdded or
                // UpdateEntityIDAsync having stored at least one ID.
                var lastCreatedTimeEntryID = _accountSettingsService.Load().LastCreatedTimeEntryIDs.First();
                if (Exists(lastCreatedTimeEntryID))
                    return Load(lastCreatedTimeEntryID, recursive: true);
                else
                    return null;
            }
        }

        /// <summary>
        /// Used by OnBeforeEntitiesAdded to find and halt stopwatches that are already running.
        /// </summary>
        public IStopWatchService StopWatchService { get; }

        /// <summary>
        /// Looks the entry up including hidden entities, so an entry filtered out by read
        /// permissions can still be deleted. An unknown ID is a silent no-op. A locked entry throws
        /// a ValidationException unless evenIfResourceIsLocked is set; otherwise the base delete
        /// runs with the same flags.
        /// </summary>
        public override void CascadeDelete(int toDelete, bool evenIfEntityExistedOnServerSide, bool evenIfResourceIsLocked)
        {
            var timeEntry = LoadAllIncludingHiddenEntities(t => t.ID == toDelete, recursive: false).FirstOrDefault();
            if (timeEntry != null)
            {
                // The lock check runs before any deletion, so a locked entry is left fully intact
                // when the exception is thrown.
                if (timeEntry.Locked && !evenIfResourceIsLocked)
                    throw new ValidationException(PortableResources.This_time_entry_cannot_be_deleted_via_any_app_since_it_is_already_locked__It_can_only_be_deleted_using_the_EvroTro_website_by_an_administrator_);

                base.CascadeDelete(toDelete, evenIfEntityExistedOnServerSide, evenIfResourceIsLocked);
            }
        }

        /// <summary>
        /// Moves an entry to a new ID, such as a negative local ID replaced by another one. It adds
        /// the object under the new ID without validation and removes the row with the old ID, then
        /// rewrites the ID in the account-setting lists for last-created and highlighted entries.
        /// When the IDs already match, nothing happens.
        /// </summary>
        public override async Task UpdateEntityIDAsync(TimeEntry entity, int newID)
        {
            if (entity.ID != newID)
            {
                Logger.Trace(() => "TimeEntriesEntityService.UpdateEntityID: " + entity.ID + " to " + newID);
                var oldID = entity.ID;
                // The ID is changed on the same object before AddWithoutValidation, so the add
                // stores it under newID while Delete still targets the row keyed by oldID.
                entity.ID = newID;

                AddWithoutValidation(entity);
                Delete(oldID, true);

                // When oldID was among the last created IDs, the whole list becomes just { newID
                // }.
                if (_accountSettingsService.Load().LastCreatedTimeEntryIDs.Contains(oldID))
                    _accountSettingsService.Update(s => s.LastCreatedTimeEntryIDs = new List<int>() { newID });

                // Other highlighted IDs are kept; oldID is dropped and newID added, and Union
                // removes duplicates. Example: {-3, 7} with oldID -3 and newID 12 becomes {7, 12}.
                if (_accountSettingsService.Load().TimeEntryToHighlightIDs.Contains(oldID))
                    _accountSettingsService.Update(s => s.TimeEntryToHighlightIDs = s.TimeEntryToHighlightIDs.Where(id => id != oldID).Union(new[] { newID }));
            }
        }

        /// <summary>
        /// Starts a new stopwatch for the current account user at the current time. It copies
        /// project, task, billable flag and all fifteen custom fields from the source entry, but
        /// not its comment. Summable custom fields are then reset, so amounts from the source are
        /// not carried into the timer. The new entry is added and highlighted for two seconds.
        /// </summary>
        public async Task<TimeEntry> CopyAsTimerAsync(int timeEntryID, Guid? clientSideID)
        {
            // Resolves the source by ID, falling back to the client-side GUID for a negative ID;
            // see Load(int, Guid?).
            var oldTimeEntry = Load(timeEntryID, clientSideID);
            var newStopWatch = new TimeEntry
            {
                UserID = _accountSettingsService.Load().UserID,
                ProjectID = oldTimeEntry.ProjectID,
                TaskID = oldTimeEntry.TaskID,
                Comment = null,
                Type = TimeEntryType.StopWatch,
                StartTime = DateTimeProvider.Now,
                Billable = oldTimeEntry.Billable,
                Custom1 = oldTimeEntry.Custom1,
                Custom2 = oldTimeEntry.Custom2,
                Custom3 = oldTimeEntry.Custom3,
                Custom4 = oldTimeEntry.Custom4,
                Custom5 = oldTimeEntry.Custom5,
                Custom6 = oldTimeEntry.Custom6,
                Custom7 = oldTimeEntry.Custom7,
                Custom8 = oldTimeEntry.Custom8,
                Custom9 = oldTimeEntry.Custom9,
                Custom10 = oldTimeEntry.Custom10,
                Custom11 = oldTimeEntry.Custom11,
                Custom12 = oldTimeEntry.Custom12,
                Custom13 = oldTimeEntry.Custom13,
                Custom14 = oldTimeEntry.Custom14,
                Custom15 = oldTimeEntry.Custom15,
            };

            // Runs before AddAsync so the stored record already holds the reset values.
            NullifySummableCustomFields(newStopWatch);
            await AddAsync(newStopWatch);
            // newStopWatch.ID is read after AddAsync has stored the entry. The highlight list is
            // replaced, not appended to.
            _accountSettingsService.Update(s =>
            {
                // Two seconds ahead of now; GetTimeEntrySummaries marks rows only while this
                // moment is still in the future.
                s.HighlightTimeEntriesUntil = DateTimeProvider.Now.AddSeconds(2);
                s.TimeEntryToHighlightIDs = new List<int> { newStopWatch.ID };
            });

            return newStopWatch;
        }

        /// <summary>
        /// Splits an entry around a break. A new StartEnd entry runs from the original start to the
        /// break start, and the original entry is moved to start at the break end. Only the hour
        /// and minute of the given times are used, placed on the entry's start date. Duration
        /// entries, entries of 24 hours or more, entries before the booking deadline, locked
        /// entries and breaks not strictly inside the entry are refused with a ValidationException.
        /// </summary>
        public async Task InsertBreak(TimeEntry timeEntry,DateTime startTime,DateTime EndTime)
        {
            // Both break times must fall on one calendar date; apart from this check, that date is
            // ignored.
            if (startTime.Date != EndTime.Date)
                throw AbstractHelpersFactory.Instance.CreateValidationException(PortableResources.The_start_and_date_time_must_be_on_the_same_day_);

            // Seconds and smaller parts of the break times are dropped here, so breaks are placed
            // on whole minutes.
            var breakStartTimeHour = startTime.Hour;
            var breakStartTimeMinute = startTime.Minute;
            var breakEndTimeHour = EndTime.Hour;
            var breakEndTimeMinute = EndTime.Minute;

            var oldTimeEntry = timeEntry;
            // A duration entry has no clock-time span to cut, so it cannot take a break.
            if (oldTimeEntry.Type == TimeEntryType.Duration)
            {
                throw AbstractHelpersFactory.Instance.CreateValidationException(
                    Time.Pausen_können_nicht_in_Dauer_Zeiteinträge_eingefügt_werden_);
            }

            // The overnight shift below adds at most one day, so clock times can only be placed
            // correctly within a span shorter than 24 hours.
            if (oldTimeEntry.Duration >= new TimeSpan(24, 0, 0))
            {
                throw AbstractHelpersFactory.Instance.CreateValidationException(
                    Time.Der_Zeiteintrag_ist_länger_als_24_Stunden___es_kann_keine_Pause_eingefügt_werden_);
            }

            // Uses this class's IsBeforeBookingDeadline, which compares the entry's start with the
            // extrapolated deadline.
            if (IsBeforeBookingDeadline(oldTimeEntry))
            {
                throw AbstractHelpersFactory.Instance.CreateValidationException(
                    Time.Zeiteintrag_liegt_vor_dem_Buchungsschluss);
            }

            if (oldTimeEntry.Locked)
            {
                throw AbstractHelpersFactory.Instance.CreateValidationException(
                    Time.Zeiteintrag_ist_abgeschlossen);
            }

            // Example: an entry from 22:00 on day D to 06:00 on day D+1 with a break from 01:00 to
            // 01:30. Both break times are first placed on day D at 01:00 and 01:30.
            var breakStartTime = oldTimeEntry.StartTime.Date.AddHours(breakStartTimeHour).AddMinutes(breakStartTimeMinute);
            var breakEndTime = oldTimeEntry.StartTime.Date.AddHours(breakEndTimeHour).AddMinutes(breakEndTimeMinute);

            // Only for entries that cross midnight. Any break time earlier than the entry start is
            // moved to the next day, so in the example both times land on day D+1 inside the
            // entry.
            if (oldTimeEntry.StartTime.Date < oldTimeEntry.VirtualEndTime.Date)
            {
                if (breakStartTime < oldTimeEntry.StartTime)
                    breakStartTime = breakStartTime.AddHours(24);
                if (breakEndTime < oldTimeEntry.StartTime)
                    breakEndTime = breakEndTime.AddHours(24);
            }

            // These checks run after the shift. The break must start strictly after the entry
            // start and end strictly before VirtualEndTime, so neither resulting piece can have
            // zero length.
            if (breakStartTime >= breakEndTime)
            {
                throw new ValidationException(
                    Time.Der_Pausenbeginn_muss_vor_dem_Pausenende_liegen_);
            }

            // A break starting exactly at the entry start is refused, since the first piece would
            // be empty.
            if (breakStartTime <= oldTimeEntry.StartTime)
            {
                throw new ValidationException(
                     Time.Der_Pausenbeginn_muss_innerhalb_des_bereits_bestehenden_Zeiteintrags_liegen_);
            }

            // VirtualEndTime stands in for a missing end, so a break in an open stopwatch must end
            // before that value.
            if (breakEndTime >= oldTimeEntry.VirtualEndTime)
            {
                throw new ValidationException(
                    Time.Das_Pausenende_muss_innerhalb_des_bereits_bestehenden_Zeiteintrags_liegen_);
            }

            // Filled by InsertBreakForTimeEntry and written to the highlight list once all splits
            // are done.
            var alteredTimeEntryIds = new List<int>();

            // make sure that every time entry with same project, task, starttime and endtime will get the break
            // BUT: also make sure that the corresponding time entry has valid Validity
            var sameTimeEntries = LoadAll(t => t.StartTime == oldTimeEntry.StartTime && t.EndTime == oldTimeEntry.EndTime && t.ProjectID == oldTimeEntry.ProjectID && t.TaskID == oldTimeEntry.TaskID).Where(t => IsTimeEntryWriteable(t) == null).ToList();

            // The stored copy of this entry is counted when it passes IsTimeEntryWriteable, so a
            // count above 1 means there are other matches.
            var count = sameTimeEntries.Count();

            // The user is asked only when other matches exist. Declining, or having a single
            // match, splits just the entry that was passed in.
            if (count > 1 && await _userDialogs.ConfirmAsync(
                    string.Format(PortableResources.There_are__0__time_entries_with_the_same_project__task__start_time_and_end_time__Would_you_like_to_apply_this_break_to_all_of_these_time_entries_,
                        count), null, PortableResources.Yes, PortableResources.No))
            {
                // Each matching entry is split in turn with the same break times, awaited one
                // after another.
                foreach (var sameTimeEntry in sameTimeEntries)
                    await InsertBreakForTimeEntry(sameTimeEntry);
            }
            else
            {
                // The passed-in entry is split even if it did not appear in sameTimeEntries; the
                // earlier lock and deadline checks still apply to it.
                await InsertBreakForTimeEntry(oldTimeEntry);
            }
            // Local function that captures breakStartTime, breakEndTime and alteredTimeEntryIds
            // from the enclosing method, so every split uses the same computed break.
            async Task InsertBreakForTimeEntry(TimeEntry oldTimeEntry1)
            {
                // The first piece starts at the original start rounded down to the minute and ends
                // at the break start. Comment and custom fields are copied, so both pieces
                // describe the same work.
                var newTimeEntry = new TimeEntry()
                {
                    StartTime = oldTimeEntry1.StartTime.RoundDownToMinute(),
                    EndTime = breakStartTime,
                    Type = TimeEntryType.StartEnd,
                    Billable = oldTimeEntry1.Billable,
                    ProjectID = oldTimeEntry1.ProjectID,
                    TaskID = oldTimeEntry1.TaskID,
                    // same references
                    Comment = oldTimeEntry1.Comment,
                    UserID = oldTimeEntry1.UserID,
                    Custom1 = oldTimeEntry1.Custom1,
                    Custom2 = oldTimeEntry1.Custom2,
                    Custom3 = oldTimeEntry1.Custom3,
                    Custom4 = oldTimeEntry1.Custom4,
                    Custom5 = oldTimeEntry1.Custom5,
                    Custom6 = oldTimeEntry1.Custom6,
                    Custom7 = oldTimeEntry1.Custom7,
                    Custom8 = oldTimeEntry1.Custom8,
                    Custom9 = oldTimeEntry1.Custom9,
                    Custom10 = oldTimeEntry1.Custom10,
                    Custom11 = oldTimeEntry1.Custom11,
                    Custom12 = oldTimeEntry1.Custom12,
                    Custom13 = oldTimeEntry1.Custom13,
                    Custom14 = oldTimeEntry1.Custom14,
                    Custom15 = oldTimeEntry1.Custom15
                };

                // The new first piece is stored before the original is shortened.
                await AddAsync(newTimeEntry);

                // Summable values stay only on the new first piece; the remaining piece gets reset
                // values, so a summed amount is not counted twice.
                NullifySummableCustomFields(oldTimeEntry1);
                // The original entry keeps its ID and becomes the piece after the break.
                oldTimeEntry1.StartTime = breakEndTime;
                // Flagged so synchronization picks up the changed start time.
                oldTimeEntry1.ChangedSinceLastSynchronization = true;
                // Only EndTime needs rounding here; the new StartTime is already on a whole minute
                // from the hour/minute placement.
                if (oldTimeEntry1.EndTime != null) oldTimeEntry1.EndTime = oldTimeEntry1.EndTime.Value.RoundDownToMinute();

                // The update runs through OnBeforeEntitiesUpdated, which refuses it without the
                // retroactive-change permission.
                await UpdateAsync(oldTimeEntry1);

                // remember the new and the altered time entry so that both get highlighted
                // in the view for a short time
                alteredTimeEntryIds.Add(newTimeEntry.ID);
                alteredTimeEntryIds.Add(oldTimeEntry.ID);
            }

            // Replaces the highlight list with every created and changed ID for two seconds.
            _accountSettingsService.Update(s =>
            {
                s.HighlightTimeEntriesUntil = DateTimeProvider.Now.AddSeconds(2);
                s.TimeEntryToHighlightIDs = alteredTimeEntryIds;
            });
        }

        /// <summary>
        /// Removes cached entries that ended before the earliest cached day recorded in account
        /// settings.
        /// </summary>
        public async Task PurgeOldTimeEntries()
        {
            var time = _accountSettingsService.Load().EarliestDayWithCachedTimeEntries;
            // Parameterized SQL. Rows with a non-positive ID are not deleted, and rows with a NULL
            // end time never satisfy the comparison, so running entries stay.
            _repository.RunSqlQuery("delete from timeentry where id>0 and endtime<?", time);
        }

        /// <summary>
        /// For a negative ID with a non-empty client-side GUID, finds the entry by GUID and loads
        /// the ID found there. This covers an entry whose local ID was replaced by
        /// UpdateEntityIDAsync. Otherwise, including when no row has that GUID, the given ID is
        /// loaded as is, with related entities.
        /// </summary>
        public TimeEntry Load(int timeEntryID, Guid? clientSideID)
        {
            // The pattern match binds the GUID only when it has a value; Guid.Empty is excluded
            // because entries with positive IDs are never given a GUID in OnBeforeEntitiesAdded.
            if (timeEntryID < 0 && clientSideID is { } id && id != Guid.Empty)
            {
                var result = LoadFirstOrDefault(t => t.ClientSideID == clientSideID);
                if (result != null)
                {
                    timeEntryID = result.ID;
                }
            }

            return Load(timeEntryID, recursive: true);
        }

        /// <summary>
        /// Runs one SQL join over entries, users, projects and the optional task and client.
        /// whereClause is appended verbatim after the joins, and arguments fill its placeholders;
        /// an empty clause returns every row. Rows in an active highlight window get HiglightUntil,
        /// and unless ShowHiddenEntities is set, the result is filtered by FilterHiddenEntities.
        /// </summary>
        public async Task<IEnumerable<TimeEntrySummary>> GetTimeEntrySummaries(string whereClause = "", params object[] arguments)
        {
            // Task and Client are left joins, so entries with no task, or projects with no client,
            // still appear with null names. User and Project are inner joins, so an entry whose
            // user or project row is missing locally is left out.
            var summaries = _repository.LoadAllToCustomType<TimeEntrySummary>(@"select 
                User.FirstName,
                User.LastName,	
                User.ID as UserID,
                User.DepartmentID as DepartmentID,
                Task.Description as Task,
                Project.Name as Project,
                Client.Name as Client,
                TimeEntry.LastSyncError,
                TimeEntry.Billable,
                TimeEntry.Locked,
                TimeEntry.Type,
                TimeEntry.ID,
                TimeEntry.StartTime,
                TimeEntry.EndTime,
                TimeEntry.Deleted,
                TimeEntry.ClientSideID,
                TimeEntry.Comment,
                TimeEntry.Custom1,
                TimeEntry.Custom2,
                TimeEntry.Custom3,
                TimeEntry.Custom4,
                TimeEntry.Custom5,
                TimeEntry.Custom6,
                TimeEntry.Custom7,
                TimeEntry.Custom8,
                TimeEntry.Custom9,
                TimeEntry.Custom10,
                TimeEntry.Custom11,
                TimeEntry.Custom12,
                TimeEntry.Custom13,
                TimeEntry.Custom14,
                TimeEntry.Custom15
                from TimeEntry join User on TimeEntry.UserID==user.ID
                left join Task on TimeEntry.TaskID=Task.ID
                join Project on TimeEntry.ProjectID=Project.ID                
                left join Client on Project.ClientID=Client.ID
                " + whereClause + @"
               
                ", arguments);

            // Loaded after the query; the highlight fields reflect the latest write methods.
            var accountSettings = _accountSettingsService.Load();

            // Because the highlight ends two seconds after a change, only a query run within that
            // window marks rows.
            if (accountSettings.HighlightTimeEntriesUntil > DateTimeProvider.Now)
            {
                var timeEntryToHighlightIDs = accountSettings.TimeEntryToHighlightIDs;
                foreach (var summary in summaries)
                {
                    if (timeEntryToHighlightIDs.Contains(summary.ID))
                        summary.HiglightUntil = accountSettings.HighlightTimeEntriesUntil;
                }
            }
            return ShowHiddenEntities ? summaries : FilterHiddenEntities(summaries);
        }

        /// <summary>
        /// For each of the fifteen custom slots marked summable, writes a neutral value: the first
        /// option for combo-box fields, otherwise the string "0". Slots that are not summable keep
        /// their value. A summable combo-box field needs at least one option, since index 0 is
        /// read.
        /// </summary>
        public void NullifySummableCustomFields(TimeEntry timeEntry)
        {
            if (_customFields.TimeEntry1.Summable)
                timeEntry.Custom1 = _customFields.TimeEntry1.CustomFieldType == CustomFieldTypes.ComboBox
                    ? _customFields.TimeEntry1.ComboBoxOptions[0]
                    : "0";
            if (_customFields.TimeEntry2.Summable)
                timeEntry.Custom2 = _customFields.TimeEntry2.CustomFieldType == CustomFieldTypes.ComboBox
                    ? _customFields.TimeEntry2.ComboBoxOptions[0]
                    : "0";
            if (_customFields.TimeEntry3.Summable)
                timeEntry.Custom3 = _customFields.TimeEntry3.CustomFieldType == CustomFieldTypes.ComboBox
                    ? _customFields.TimeEntry3.ComboBoxOptions[0]
                    : "0";
            if (_customFields.TimeEntry4.Summable)
                timeEntry.Custom4 = _customFields.TimeEntry4.CustomFieldType == CustomFieldTypes.ComboBox
                    ? _customFields.TimeEntry4.ComboBoxOptions[0]
                    : "0";
            if (_customFields.TimeEntry5.Summable)
                timeEntry.Custom5 = _customFields.TimeEntry5.CustomFieldType == CustomFieldTypes.ComboBox
                    ? _customFields.TimeEntry5.ComboBoxOptions[0]
                    : "0";
            if (_customFields.TimeEntry6.Summable)
                timeEntry.Custom6 = _customFields.TimeEntry6.CustomFieldType == CustomFieldTypes.ComboBox
                    ? _customFields.TimeEntry6.ComboBoxOptions[0]
                    : "0";
            if (_customFields.TimeEntry7.Summable)
                timeEntry.Custom7 = _customFields.TimeEntry7.CustomFieldType == CustomFieldTypes.ComboBox
                    ? _customFields.TimeEntry7.ComboBoxOptions[0]
                    : "0";
            if (_customFields.TimeEntry8.Summable)
                timeEntry.Custom8 = _customFields.TimeEntry8.CustomFieldType == CustomFieldTypes.ComboBox
                    ? _customFields.TimeEntry8.ComboBoxOptions[0]
                    : "0";
            if (_customFields.TimeEntry9.Summable)
                timeEntry.Custom9 = _customFields.TimeEntry9.CustomFieldType == CustomFieldTypes.ComboBox
                    ? _customFields.TimeEntry9.ComboBoxOptions[0]
                    : "0";
            if (_customFields.TimeEntry10.Summable)
                timeEntry.Custom10 = _customFields.TimeEntry10.CustomFieldType == CustomFieldTypes.ComboBox
                    ? _customFields.TimeEntry10.ComboBoxOptions[0]
                    : "0";
            if (_customFields.TimeEntry11.Summable)
                timeEntry.Custom11 = _customFields.TimeEntry11.CustomFieldType == CustomFieldTypes.ComboBox
                    ? _customFields.TimeEntry11.ComboBoxOptions[0]
                    : "0";
            if (_customFields.TimeEntry12.Summable)
                timeEntry.Custom12 = _customFields.TimeEntry12.CustomFieldType == CustomFieldTypes.ComboBox
                    ? _customFields.TimeEntry12.ComboBoxOptions[0]
                    : "0";
            if (_customFields.TimeEntry13.Summable)
                timeEntry.Custom13 = _customFields.TimeEntry13.CustomFieldType == CustomFieldTypes.ComboBox
                    ? _customFields.TimeEntry13.ComboBoxOptions[0]
                    : "0";
            if (_customFields.TimeEntry14.Summable)
                timeEntry.Custom14 = _customFields.TimeEntry14.CustomFieldType == CustomFieldTypes.ComboBox
                    ? _customFields.TimeEntry14.ComboBoxOptions[0]
                    : "0";
            if (_customFields.TimeEntry15.Summable)
                timeEntry.Custom15 = _customFields.TimeEntry15.CustomFieldType == CustomFieldTypes.ComboBox
                    ? _customFields.TimeEntry15.ComboBoxOptions[0]
                    : "0";
        }

        /// <summary>
        /// Runs action only when IsTimeEntryWriteable returns nothing. Otherwise it shows that
        /// explanation as an error and returns normally, without throwing.
        /// </summary>
        public async Task DoIfTimeEntryIsWriteable(TimeEntry timeEntry,Func<Task> action)
        {
            var validityExplanation = IsTimeEntryWriteable(timeEntry);
            if (!validityExplanation.IsNothing())
                _userDialogs.ShowError(validityExplanation);
            else
                await action();
        }

        /// <summary>
        /// Returns null when the entry may be changed, otherwise a localized reason. Stopwatches
        /// always pass. Other entries first need the retroactive-change permission. Entries already
        /// on the server are then checked in order for ownership, booking deadline, active linked
        /// resources and lock, and the first failing check supplies the message. Entries not yet on
        /// the server pass once the permission check passes.
        /// </summary>
        public string? IsTimeEntryWriteable(TimeEntry timeEntry)
        {
            var accountSetting = _accountSettingsService.Load();

            // A stopwatch returns before every permission and deadline check.
            if (timeEntry.Type == TimeEntryType.StopWatch)
                return null;
            if (!accountSetting.CanChangeTimeEntriesRetroactively
                && timeEntry.Type != TimeEntryType.StopWatch)
            {
                return PortableResources.You_are_not_allowed_to_alter_time_entries_retroactively__Please_contact_your_superior_if_you_need_to_make_any_corrections_;
            }
            // Ownership, deadline, linked resources and lock are checked only for entries already
            // on the server.
            if (timeEntry.ExistsOnServer)
            {
                // Another user's entry passes with the all-users permission. With only the
                // department permission, it passes when the owner's department matches. Example:
                // owner in department 4, account in department 4, continue; account in 5,
                // department message.
                if (timeEntry.UserID != accountSetting.UserID
                    && !accountSetting.CanWriteTimeEntriesForAllUsers)
                {
                    if (accountSetting.CanWriteTimeEntriesForAllUsersOfSameDepartment)
                    {
                        // Reads timeEntry.User, and User.Department for the message, so the entry
                        // must be loaded with its user.
                        if (timeEntry.User.DepartmentID != accountSetting.DepartmentID)
                            return string.Format(PortableResources.You_cannot_modify_or_delete_this_time_entry_since_it_belongs_to_a_different_department_, timeEntry.User.Department.Name);
                    }
                    else
                    {
                        return PortableResources.You_cannot_modify_or_delete_this_time_entry_since_it_belongs_to_different_user_;
                    }
                }
                // The message includes the extrapolated deadline as its format argument.
                if (_bookingDeadlineService.IsBeforeBookingDeadline(timeEntry))
                {
                    return string.Format(
                        PortableResources.This_time_entry_is_earlier_than_the_booking_deadline_and_can_only_be_deleted_by_administrator_by_using_the_EvroTro_website_,
                        _bookingDeadlineService.ExtrapolatedBookingDeadline);
                }

                // Any inactive project, client or task blocks changes to an entry already on the
                // server.
                if (!AreLinkedResourcesActive(timeEntry).IsNothing())
                {
                    return AreLinkedResourcesActive(timeEntry);
                }

                // The lock is checked last, so an entry that is locked and before the deadline
                // reports the deadline message.
                if (timeEntry.Locked)
                    return PortableResources.This_time_entry_is_locked_and_can_only_be_deleted_by_administrator_by_using_the_EvroTro_website_;
            }
            return null;
        }

        /// <summary>
        /// Returns the message for the first inactive linked resource, checked in the order
        /// project, project's client, task. Null references are skipped, so an entry whose
        /// references are not loaded passes.
        /// </summary>
        public string? AreLinkedResourcesActive(TimeEntry timeEntry)
        {
            if (timeEntry.Project != null && !timeEntry.Project.Active)
            {
                return PortableResources
                    .Dieses_Projekt_ist_bereits_abgelegt_und_kann_daher_nicht_mehr_bebucht_werden;
            }
            if (timeEntry.Project?.Client != null && !timeEntry.Project.Client.Active)
            {
                return PortableResources
                    .Dieser_Kunde_ist_bereits_abgelegt_und_kann_daher_nicht_mehr_bebucht_werden_;
            }
            if (timeEntry.Task != null && !timeEntry.Task.Active)
            {
                return PortableResources
                    .Diese_Tätigkeit_ist_bereits_abgelegt_und_kann_daher_nicht_mehr_bebucht_werden_;
            }

            return null;
        }

        /// <summary>
        /// Asks for one confirmation for all IDs, but builds the warning from the first entry only.
        /// A non-stopwatch entry from another day, or else one owned by another user, gets that
        /// fact prefixed. On confirmation, negative IDs are deleted outright and the rest are
        /// marked Deleted and flagged for synchronization. Then the optional callback runs and a
        /// success message is shown. Declining changes nothing.
        /// </summary>
        public async Task DeleteWithConfirmation(IList<int> toDelete, Func<Task>? onSuccessAction = null)
        {
            var message = toDelete.Count > 1
                ? PortableResources.Do_you_really_want_to_delete_these_time_entries_
                : PortableResources.Do_you_really_want_to_delete_this_time_entry_;
            // toDelete must hold at least one ID, since First() throws on an empty list.
            var timeEntry = Load(toDelete.First(), recursive: true);

            if (timeEntry.Type != TimeEntryType.StopWatch)
            {
                // An entry counts as today's if it starts or its VirtualEndTime ends today. The
                // other-user prefix is considered only for today's entries.
                if (timeEntry.StartTime.Date != DateTimeProvider.Today && timeEntry.VirtualEndTime.Date != DateTimeProvider.Today)
                    message = string.Format(PortableResources.This_time_entry_belongs_to_a_different_day___0_D____, timeEntry.StartTime.ToString("D")) + " " + message;
                else if (timeEntry.UserID != _accountSettingsService.Load().UserID)
                    message = string.Format(PortableResources.This_time_entry_belongs_to_a_different_user___0____, timeEntry.User.FullName) + " " + message;
            }

            // Proceed/Cancel dialog; only Proceed runs the deletions.
            if (await _userDialogs.ConfirmAsync(message, null, PortableResources.Proceed, PortableResources.Cancel))
            {
                foreach (var id in toDelete)
                {
                    // Negative IDs are rows that exist only locally, so they are removed instead
                    // of soft-deleted.
                    if (id < 0)
                    {
                        Delete(id, true);
                    }
                    else
                    {
                        // Loaded without related entities, since only the flags are changed before
                        // the update.
                        var t = Load(id, false);
                        t.Deleted = true;
                        t.ChangedSinceLastSynchronization = true;
                        await UpdateAsync(t);
                    }
                }

                // The callback runs after all deletions and is awaited before the success message
                // appears.
                var tasks = onSuccessAction?.Invoke();
                if (tasks != null) await tasks;

                // The count shown is the number of requested IDs.
                _userDialogs.ShowSuccess(toDelete.Count > 1 ? string.Format(PortableResources._0__time_entries_have_been_deleted_, toDelete.Count) : PortableResources.The_time_entry_has_been_deleted_);
            }
        }

        /// <summary>
        /// Acts only when the first entry is a stopwatch and GPS tracking is not disabled. Every
        /// entry is validated first, then one cached position no older than 15 seconds is shared by
        /// the whole batch. Entries with ID 0 get it as their start position, others as their end
        /// position. A tracked position is marked Tampered when the matching time is not within one
        /// minute of now.
        /// </summary>
        public async Task RetrieveAndSetGPSCoordinates(IList<TimeEntry> timeEntries)
        {
            // The batch is judged by its first entry; OnBeforeEntitiesAdded ensures an added batch
            // never mixes stopwatches with other types.
            if (timeEntries.First().Type == TimeEntryType.StopWatch)
            {
                var accountSettings = _accountSettingsService.Load();
                if (accountSettings.GPSTrackingMode != GPSTrackingModes.Disabled)
                {
                    foreach (var timeEntry in timeEntries)
                        _addEditValidator.ValidateAndThrow(timeEntry);
                    // The position is fetched after validation, so an invalid entry fails before
                    // any GPS request.
                    var geoPosition = await _gpsService.GetCachedPositionWithMaxAge(new TimeSpan(0, 0, 15));

                    // In Mandatory mode, anything but a tracked fix aborts the save. In other
                    // enabled modes, the untracked status is simply stored.
                    if (geoPosition.Status != TimeEntryPositionTrackingStatus.Tracked
                        && accountSettings.GPSTrackingMode == GPSTrackingModes.Mandatory)
                        throw new ValidationException(
                            PortableResources.Time_entry_could_not_be_saved + Environment.NewLine + PortableResources.No_GPS_location_available_);
                    foreach (var timeEntry in timeEntries)
                    {
                        // ID 0 marks an entry that has not been stored yet, meaning a stopwatch
                        // being started; any other ID is treated as a stopwatch being stopped.
                        if (timeEntry.ID == 0)
                        {
                            timeEntry.StartTimeLatitude = geoPosition.Latitude;
                            timeEntry.StartTimeLongitude = geoPosition.Longitude;
                            timeEntry.StartTimeAccuracy = geoPosition.Accuracy;
                            timeEntry.StartTimePositionStatus = (int)geoPosition.Status;
                            // A start time moved a minute or more away from now no longer matches
                            // the moment the position was taken. Example: start 08:00, now 08:05,
                            // status becomes Tampered.
                            if (!timeEntry.StartTime.IsCloserThanOneMinuteToCurrentTime() &&
                                timeEntry.StartTimePositionStatus == (int)TimeEntryPositionTrackingStatus.Tracked)
                            {
                                Logger.Debug("Marking StartTimePosition As Tampered");
                                timeEntry.StartTimePositionStatus = (int)TimeEntryPositionTrackingStatus.Tampered;
                            }
                        }
                        else
                        {
                            timeEntry.EndTimeLatitude = geoPosition.Latitude;
                            timeEntry.EndTimeLongitude = geoPosition.Longitude;
                            timeEntry.EndTimeAccuracy = geoPosition.Accuracy;
                            timeEntry.EndTimePositionStatus = (int)geoPosition.Status;
                            // A running stopwatch has no end time, so only its end position fields
                            // are set.
                            if (timeEntry.EndTime != null)
                            {
                                if (!timeEntry.EndTime.Value.IsCloserThanOneMinuteToCurrentTime() &&
                                    timeEntry.EndTimePositionStatus == (int)TimeEntryPositionTrackingStatus.Tracked)
                                {
                                    Logger.Debug("Marking EndTimePosition As Tampered");
                                    timeEntry.EndTimePositionStatus = (int)TimeEntryPositionTrackingStatus.Tampered;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Prepares a batch before insert. It rejects batches that mix stopwatches with other types
        /// and checks linked resources. It gives unsaved entries a client-side GUID, halts running
        /// stopwatches as the parallelism setting requires, and sets certification status. Finally
        /// it aligns the start times of an all-stopwatch batch and stamps GPS data.
        /// </summary>
        protected override async Task OnBeforeEntitiesAdded(IList<TimeEntry> toSave)
        {
            // Mixed batches are refused because the GPS step and the start-time alignment treat
            // the batch as one type.
            if (toSave.Any(t => t.Type == TimeEntryType.StopWatch) &&
                toSave.Any(t => t.Type != TimeEntryType.StopWatch))
            {
                throw new ValidationException("Cannot insert stopwatch and non-stopwatch time entries in a single batch");
            }

            //Assert that TimeEntry objects with if not linked to TimeEntry object on server already are linked to proper Project and Task objects
            AssertAllTimeEntriesAreLinkedToActiveResources(toSave);

            // Loaded lazily by the first stopwatch in the batch and reused for the rest.
            IList<TimeEntry>? runningStopWatches = null;
            foreach (var timeEntry in toSave)
            {
                // Entries with ID <= 0 get a new GUID if they lack one, which lets Load(int,
                // Guid?) find them after their ID changes. Entries with a positive ID are left
                // without one.
                if (timeEntry.ClientSideID == null || timeEntry.ClientSideID == Guid.Empty)
                {
                    if (timeEntry.ID <= 0)
                        timeEntry.ClientSideID = Guid.NewGuid();
                }

                if (timeEntry.Type == TimeEntryType.StopWatch)
                {
                    // With parallel stopwatches allowed, only the same user's running stopwatch is
                    // halted.
                    if (_clientSpecificParameters.AsynchronousStopwatchesAllowed)
                    {
                        var runningStopWatch = await StopWatchService.GetRunningStopWatch(timeEntry.UserID);
                        if (runningStopWatch != null)
                            await StopWatchService.HaltStopWatchesAsync(new List<TimeEntry> { runningStopWatch }, false);
                    }
                    else
                    {
                        // halt all existing runnning stopwatches if it is not allowed
                        // to have multiple stopwatches running in parallel
                        if (runningStopWatches == null)
                        {
                            // Fetched once per batch; stopwatches halted for an earlier entry stay
                            // in this list for later entries.
                            runningStopWatches = await StopWatchService.GetRunningStopWatches();
                        }

                        foreach (var stopwatch in runningStopWatches)
                        {
                            // A running stopwatch is halted if it belongs to the new entry's user
                            // or started at a different time. Example: user 2's stopwatch running
                            // since 08:00 and a new one for user 3 at 08:00, kept; the new one at
                            // 09:00, halted.
                            var startImmediately = stopwatch.UserID == timeEntry.UserID || stopwatch.StartTime != timeEntry.StartTime;
                            if (startImmediately)
                                await StopWatchService.HaltStopWatchAsync(stopwatch.UserID);
                        }
                    }

                    // certify stopwatch only if young
                    if (_clientSpecificParameters.CertifiedEvroTroClient)
                    {
                        // A stopwatch starting within a minute of now is Certified; an earlier
                        // start is Labored.
                        if (timeEntry.StartTime.IsCloserThanOneMinuteToCurrentTime())
                        {
                            timeEntry.StopWatchCertificationStatus =
                                (int)StopWatchCertificationStatus.Certified;
                        }
                        else
                        {
                            timeEntry.StopWatchCertificationStatus =
                                (int)StopWatchCertificationStatus.Labored;
                        }
                    }
                    else
                    {
                        // Non-certified clients mark certification as not applicable and reset the
                        // start position status to Unknown; the GPS step below may overwrite it
                        // for entries with ID 0.
                        timeEntry.StopWatchCertificationStatus =
                            (int)StopWatchCertificationStatus.NotApplicable;
                        timeEntry.StartTimePositionStatus = (int)TimeEntryPositionTrackingStatus.Unknown;
                    }
                }
            }
            
            // align the start times if this is a batch of stopwatches.
            if (toSave.All(t => t.Type == TimeEntryType.StopWatch))
            {
                // Runs after certification, which was judged on each entry's own start. Every
                // entry then takes the first entry's start.
                foreach(var timeEntry in toSave) timeEntry.StartTime = toSave.First().StartTime;
            }

            // and retrieve gps coordinates
            await RetrieveAndSetGPSCoordinates(toSave);
        }

        /// <summary>
        /// Works only when the batch holds at least one entry not yet on the server. Missing
        /// Project references come from one bulk load by ProjectID, and missing Task references
        /// from the task repository. Then the first inactive project, client or task raises a
        /// ValidationException with its message. Entries already on the server are not checked.
        /// </summary>
        private void AssertAllTimeEntriesAreLinkedToActiveResources(IList<TimeEntry> toSave)
        {
            // Batches made up entirely of entries already on the server skip the loads and the
            // check.
            if (toSave.Any(t => !t.ExistsOnServer))
            {
                List<Project>? linkedProjectsForTimeEntries = null;
                if (toSave.Any(t => t.Project == null))
                {
                    // Loaded once for the whole batch when any entry lacks its Project, so the
                    // lookup below has a list to search.
                    var projectIds = toSave.Select(s => s.ProjectID).ToList();
                    linkedProjectsForTimeEntries = _projectsRepository.LoadAll(p => projectIds.Contains(p.ID)).ToList();
                }

                // TaskID 0 is excluded here and below.
                if (toSave.Any(t => t.Task == null && t.TaskID != 0))
                {
                    var taskIds = toSave.Where(t => t.TaskID != 0).Select(s => s.TaskID).ToList();
                    var linkedTasksForTimeEntries = _tasksRepository.LoadAll(p => taskIds.Contains(p.ID)).ToList();
                }

                foreach (var timeEntry in toSave.Where(t => !t.ExistsOnServer))
                {
                    if (timeEntry.Project == null)
                    {
                        timeEntry.Project = linkedProjectsForTimeEntries!.FirstOrDefault(p => p.ID == timeEntry.ProjectID);
                    }

                    // Tasks are loaded one at a time, and only when the ID is non-zero and exists
                    // in the repository.
                    if (timeEntry.Task == null && timeEntry.TaskID != 0 && _tasksRepository.Exists(timeEntry.TaskID))
                    {
                        timeEntry.Task = _tasksRepository.Load(timeEntry.TaskID, recursive: true);
                    }

                    var linkedResourcesActive = AreLinkedResourcesActive(timeEntry);
                    if (!linkedResourcesActive.IsNothing())
                    {
                        throw new ValidationException(linkedResourcesActive);
                    }
                }
            }
        }
        /// <summary>
        /// Judged by the first entity. For a batch not yet on the server, it records all new IDs as
        /// last created, increments the creation counter once per batch, notifies the review
        /// service and sends an analytics event with the first entry's type. Batches already on the
        /// server skip all of this.
        /// </summary>
        protected override Task OnAfterEntitiesAdded(IList<TimeEntry> entities)
        {
            if (!entities.First().ExistsOnServer)
            {
                _accountSettingsService.Update(s =>
                {
                    s.LastCreatedTimeEntryIDs = entities.Select(e => e.ID);
                    // Counts batches, not entries: a batch of three stopwatches adds one.
                    s.TimeEntriesCreated++;
                });
                _userReviewService.OnTimeEntryCreated();

                // The event carries only the entry type as its property.
                _analyticsService.TrackEvent("TimeEntryCreated", new Dictionary<string, string>{{"TimeEntryType", entities.First().Type.ToString()}});
            }
            return base.OnAfterEntitiesAdded(entities);
        }

        /// <summary>
        /// For each certified entry, compares against the stored version. Moving the start or end
        /// by a minute or more downgrades the entry to Labored and marks a tracked position as
        /// Tampered. Unless withoutValidation is set, the update is then refused when the account
        /// lacks the retroactive-change permission, for stopwatches too.
        /// </summary>
        protected override Task OnBeforeEntitiesUpdated(IList<TimeEntry> entities, bool withoutValidation)
        {
            foreach (var timeEntry in entities)
            {
                if (timeEntry.StopWatchCertificationStatus ==
                    (int)StopWatchCertificationStatus.Certified)
                {
                    // Read from the store before the update is applied, so it still holds the
                    // previous times.
                    var oldTimeEntry = Load(timeEntry.ID, recursive: false);
                    if (oldTimeEntry != null)
                    {
                        // Example: stored start 08:00:10 and new start 08:00:40 keep Certified; a
                        // new start of 08:02 makes it Labored.
                        if (!oldTimeEntry.StartTime.IsCloserThanOneMinuteTo(timeEntry.StartTime))
                        {
                            timeEntry.StopWatchCertificationStatus = (int)StopWatchCertificationStatus.Labored;
                            if (timeEntry.StartTimePositionStatus == (int)TimeEntryPositionTrackingStatus.Tracked)
                            {
                                timeEntry.StartTimePositionStatus = (int)TimeEntryPositionTrackingStatus.Tampered;
                                Logger.Debug("Marking StartTimePosition As Tampered");
                            }

                        }

                        // End times are compared only when both versions have one, so stopping a
                        // running stopwatch (no end, then an end) keeps Certified.
                        if (oldTimeEntry.EndTime != null && timeEntry.EndTime != null)
                        {
                            if (!oldTimeEntry.EndTime.Value.IsCloserThanOneMinuteTo(
                                    timeEntry.EndTime.Value))
                            {
                                timeEntry.StopWatchCertificationStatus =
                                    (int)StopWatchCertificationStatus.Labored;
                                if (timeEntry.EndTimePositionStatus ==
                                    (int)TimeEntryPositionTrackingStatus.Tracked)
                                {
                                    timeEntry.EndTimePositionStatus =
                                        (int)TimeEntryPositionTrackingStatus.Tampered;
                                    Logger.Debug("Marking EndTimePosition As Tampered");
                                }
                            }
                        }
                        
                        
                    }
                }
                // Thrown inside the loop, so it fires on the first entity, after that entity's
                // certification checks have changed it.
                if (!withoutValidation && !_accountSettingsService.Load().CanChangeTimeEntriesRetroactively)
                {
                    throw new ValidationException(PortableResources.You_are_not_allowed_to_alter_time_entries_retroactively__Please_contact_your_superior_if_you_need_to_make_any_corrections_);
                }
            }

            return base.OnBeforeEntitiesUpdated(entities, withoutValidation);
        }

        /// <summary>
        /// Maps a name from "TimeEntry1" to "TimeEntry15" to the matching custom field description
        /// from freshly loaded account settings; any other string throws.
        /// </summary>
        private ICustomFieldDescriptionBase CreateInstance(string toParse)
        {
            switch (toParse)
            {
                case "TimeEntry1": return _accountSettingsService.Load().CustomFields.TimeEntry1;
                case "TimeEntry2": return _accountSettingsService.Load().CustomFields.TimeEntry2;
                case "TimeEntry3": return _accountSettingsService.Load().CustomFields.TimeEntry3;
                case "TimeEntry4": return _accountSettingsService.Load().CustomFields.TimeEntry4;
                case "TimeEntry5": return _accountSettingsService.Load().CustomFields.TimeEntry5;
                case "TimeEntry6": return _accountSettingsService.Load().CustomFields.TimeEntry6;
                case "TimeEntry7": return _accountSettingsService.Load().CustomFields.TimeEntry7;
                case "TimeEntry8": return _accountSettingsService.Load().CustomFields.TimeEntry8;
                case "TimeEntry9": return _accountSettingsService.Load().CustomFields.TimeEntry9;
                case "TimeEntry10": return _accountSettingsService.Load().CustomFields.TimeEntry10;
                case "TimeEntry11": return _accountSettingsService.Load().CustomFields.TimeEntry11;
                case "TimeEntry12": return _accountSettingsService.Load().CustomFields.TimeEntry12;
                case "TimeEntry13": return _accountSettingsService.Load().CustomFields.TimeEntry13;
                case "TimeEntry14": return _accountSettingsService.Load().CustomFields.TimeEntry14;
                case "TimeEntry15": return _accountSettingsService.Load().CustomFields.TimeEntry15;
                default: throw new Exception("Unexpected Custom Field Name " + toParse);
            }
        }


    /// <summary>
    /// True only when a deadline is known and the entry starts strictly before it; with no
    /// extrapolated deadline, nothing counts as before it.
    /// </summary>
    public bool IsBeforeBookingDeadline(TimeEntry timeEntry)
    {
        DateTime? extrapolatedBookingDeadline = _bookingDeadlineService.ExtrapolatedBookingDeadline;
        return extrapolatedBookingDeadline.HasValue && timeEntry.StartTime < extrapolatedBookingDeadline.Value;
    }

    /// <summary>
    /// Applies the base filter, then visibility rules. Accounts that may read all users see
    /// everything. Without department reading, or with DepartmentID 0, only the account user's
    /// entries remain. Otherwise the account user's entries plus those whose DepartmentID equals
    /// the account's remain. Items are cast to IHideableTimeEntry, so the element type must
    /// implement it.
    /// </summary>
    protected override IEnumerable<TEnumeratedEntityType> FilterHiddenEntities<TEnumeratedEntityType>(IEnumerable<TEnumeratedEntityType> entities)
    {
        // The cast is lazy; a type that does not implement the interface fails when the list is
        // enumerated.
        IEnumerable<IHideableTimeEntry> list = base.FilterHiddenEntities(entities).Cast<IHideableTimeEntry>();
        AccountSetting accountSetting = _accountSettingsService.Load();
        if (accountSetting.CanReadTimeEntriesForAllUsers == false)
        {
            // DepartmentID 0 is treated as having no department, which falls back to own entries
            // only.
            if (accountSetting.CanReadTimeEntriesForAllUsersOfSameDepartment == false || accountSetting.DepartmentID == 0)
            {
                // No department defined or database does not support departments. Only the time entries of that user are visible
                list = list.Where((IHideableTimeEntry e) => e.UserID == accountSetting.UserID);
            }
            else
            {
                // Materialized so that the User fill-in below and the final filter act on the same
                // objects.
                var timeEntries = list.ToList();

                // The department filter reads the row's DepartmentID, but the user fill-in still
                // runs when any User is missing.
                if (timeEntries.Any(e => e.User == null))
                {
                    // the User value might not be loaded for the entries (e.g. when a custom query is used as source)
                    // which would lead to NullReferenceExceptions
                    using (var profilingTimer = new ProfilingTimer("FilterHiddenEntities"))
                    {
                        // Loads all users once and sets each entry's User by UserID. First throws
                        // if a UserID has no local user. The load time is reported as a
                        // performance error.
                        var users = _usersRepository.LoadAll().ToList();
                        foreach (var hideableTimeEntry in timeEntries)
                        {
                            hideableTimeEntry.User = users.First(u => u.ID == hideableTimeEntry.UserID);
                        }
                        _analyticsService.TrackError(
                            new PoorPerformanceException(
                                "TimeEntriesService.FilterHiddenEntities had to load users from db to prevent a nullreferenceexception.", profilingTimer),
                            new Dictionary<string, string>());
                    }
                }

                // user may view his or her own time entries and those of the same department
                list =
                    timeEntries.Where(
                        e =>
                            e.UserID == accountSetting.UserID ||
                            (accountSetting.DepartmentID != 0 && e.DepartmentID != null &&
                             e.DepartmentID == accountSetting.DepartmentID));
            }
        }

        return list.Cast<TEnumeratedEntityType>();
    }

    /// <summary>
    /// Flat row type filled by the summary query in GetTimeEntrySummaries. It carries names of
    /// user, task, project and client instead of objects. Duration and VirtualEndTime treat an open
    /// entry as ending now, and ExistsOnServer means a positive ID.
    /// </summary>
    public class TimeEntrySummary : IStartEndTimeEntity, IHideableTimeEntry, ISoftDeleteableEntity
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// First and last name joined by one space.
        /// </summary>
        public string FullName => this.FirstName + " " + this.LastName;
        public string Task { get; set; }
        public string Project { get; set; }
        public string Client { get; set; }
        public string LastSyncError { get; set; }
        public bool Billable { get; set; }
        public bool Locked { get; set; }
        public TimeEntryType Type { get; set; }
        public int ID { get; set; }
        public Guid ClientSideID { get; set; }
        /// <summary>
        /// For an open entry, the value grows on each read. Example: start 08:00, no end, now
        /// 10:30, gives 2:30.
        /// </summary>
        public TimeSpan Duration => (this.EndTime ?? DateTimeProvider.Now) - this.StartTime;
        public DateTime VirtualEndTime => this.EndTime ?? DateTimeProvider.Now;
        /// <summary>
        /// Matches the ID rules above: negative IDs are local rows.
        /// </summary>
        public bool ExistsOnServer => this.ID > 0;
        public int UserID { get; set; }
        public int? DepartmentID { get; set; }
        /// <summary>
        /// Not filled by the summary query; FilterHiddenEntities may load and assign it.
        /// </summary>
        public User User { get; set; }
        public bool Deleted { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        /// <summary>
        /// Set by GetTimeEntrySummaries only for IDs in the active highlight list.
        /// </summary>
        public DateTime? HiglightUntil { get; set; }
        public string Comment { get; set; }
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
    }
}
}
