/*
 * Runs stopwatches entirely on local data, where a running stopwatch is a time entry whose Type is
 * StopWatch. Starting stores such entries through the time entry service after setting GPS
 * coordinates. Halting turns them into StartEnd entries with a minute-rounded end time, flags them
 * for the next synchronization and saves them without validation. All state lives in the time
 * entry service; this class holds none of its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Enums;
using CommonAppBaseNetStandard.Extensions;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.UI;
using FluentValidation;

namespace CommonAppBaseNetStandard.EntityServices
{
    public class OfflineStopWatchService : IStopWatchService
    {
        private readonly TimeEntriesEntityService _timeEntriesEntityService;
        private readonly IAccountSettingsService<AccountSetting> _accountSettingsService;
        private readonly IMyUserDialogs _userDialogs;


        public OfflineStopWatchService(TimeEntriesEntityService timeEntriesEntityService, IAccountSettingsService<AccountSetting> accountSettingsService, IMyUserDialogs userDialogs)
        {
            _timeEntriesEntityService = timeEntriesEntityService;
            _accountSettingsService = accountSettingsService;
            _userDialogs = userDialogs;
        }

        public async Task<TimeEntry> GetRunningStopWatch(int userID)
        {
            // Returns the first stopwatch entry of the user, or null when none is running.
            return _timeEntriesEntityService.LoadFirstOrDefault(t => t.UserID == userID && t.Type == TimeEntryType.StopWatch);
        }

        public async Task<IList<TimeEntry>> GetRunningStopWatches()
        {
            return _timeEntriesEntityService.LoadAll(t => t.Type == TimeEntryType.StopWatch, true).ToList();
        }

        public async Task<TimeEntry> HaltStopWatchAsync(int userID, string newComment)
        {
            // Looks up the entry again instead of taking one from the caller, so a user without a
            // running stopwatch fails here with an exception.
            var timeEntry = await GetRunningStopWatch(userID);

            if (timeEntry == null)
            {
                throw new Exception("Could not find stopwatch timeentry for user with id " + userID);
            }

            // A null comment keeps the stored one, while an empty string replaces it.
            if (newComment != null)
            {
                timeEntry.Comment = newComment;
            }

            await HaltStopWatchesAsync(new List<TimeEntry> { timeEntry });
            return timeEntry;
        }

        public async Task<IList<TimeEntry>> HaltStopWatchesAsync(IList<TimeEntry> timeEntries = null, bool visibleConfirmation = false)
        {
            // A null list means every running stopwatch is halted.
            if (timeEntries == null)
            {
                timeEntries = (await GetRunningStopWatches()).ToList();
            }

            // The type check runs before anything is changed, so a list holding any non-stopwatch
            // entry leaves all of them untouched.
            if (timeEntries.Any(t => t.Type != TimeEntryType.StopWatch))
            {
                throw new Exception("HaltStopWatchesAsync expected only stopwatch time entries!");
            }

            // GPS coordinates are set once for the whole list before the entries are converted and
            // saved.
            await _timeEntriesEntityService.RetrieveAndSetGPSCoordinates(timeEntries);

            foreach (var stopWatch in timeEntries)
            {
                stopWatch.Type = TimeEntryType.StartEnd;
                stopWatch.EndTime = DateTimeProvider.Now;
                // Flags the entry so the next synchronization uploads it.
                stopWatch.ChangedSinceLastSynchronization = true;

                // calculate EndTime by the rounded value to 1 minutes.
                // We accept a fault of some seconds if it means that the timespan shown to the user is exactly what appears on the worksheet.
                // if something looks strange in an exported worksheet then keep in mind that the fault can be 30 seconds

                var timeDiff = stopWatch.EndTime.Value - stopWatch.StartTime;

                // minute round down
                stopWatch.StartTime = stopWatch.StartTime.RoundDownToMinute();

                // Example: start 10:00:40 and now 10:05:15 give a difference of 4:35, that is 4
                // whole minutes plus 1 because 35 seconds is at least 30. The start becomes 10:00,
                // so the end becomes 10:05.
                stopWatch.EndTime = stopWatch.StartTime
                    .AddMinutes((int)timeDiff.TotalMinutes + ((timeDiff.Seconds >= 30) ? 1 : 0));

                // Rounding up can push the end past the present. Example: start 10:00:10 and now
                // 10:01:45 give 1:35, rounded to 2 minutes, which is 10:02. That is later than
                // now, so the end moves back to 10:01.
                if(stopWatch.EndTime > DateTimeProvider.Now)
                {
                    stopWatch.EndTime = stopWatch.EndTime.Value.AddMinutes(-1);
                }

                await _timeEntriesEntityService.UpdateAsyncWithoutValidation(stopWatch);
            }

            if (visibleConfirmation)
            {
                // A single entry gets its rounded duration in the message, while several entries
                // get only their count.
                if (timeEntries.Count == 1)
                {
                    _userDialogs.ShowSuccess(string.Format(PortableResources.Your_time_entry_has_been_saved_ + Environment.NewLine + PortableResources.Rounded_time___0_, timeEntries.First().Duration.ToNaturalLanguage()));
                }
                else
                {
                    _userDialogs.ShowSuccess(string.Format(PortableResources._0__time_entries_have_been_saved_, timeEntries.Count));
                }
            }

            return timeEntries;
        }

        public async Task UpdateStopWatchComment(int userID, string comment)
        {
            var stopWatch = await GetRunningStopWatch(userID);
            if (stopWatch == null)
            {
                return;
            }

            stopWatch.Comment = comment;
            stopWatch.ChangedSinceLastSynchronization = true;
            await _timeEntriesEntityService.UpdateAsyncWithoutValidation(stopWatch);
        }

        public async Task StartStopWatch(List<TimeEntry> timeEntries)
        {
            // Only the first entry's type is checked, and an empty list throws from First before
            // any validation.
            var type = timeEntries.First().Type;
            if (type != TimeEntryType.StopWatch)
            {
                throw new ValidationException("StartStopWatch: Cannot save a time entry with that has a type of " + type);
            }

            await _timeEntriesEntityService.RetrieveAndSetGPSCoordinates(timeEntries);
            // Coordinates are filled in before the entries are added, so they are saved with them.
            await _timeEntriesEntityService.AddAsync(timeEntries);
        }
    }
}
