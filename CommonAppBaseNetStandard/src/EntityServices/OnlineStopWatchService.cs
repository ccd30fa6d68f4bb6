/*
 * Runs stopwatches against the server through the OData client. The running stopwatch of each user
 * is kept in a static, thread-safe cache shared by all instances, holding the server result
 * together with the time it was stored. Reads use the cache while its entry is younger than the
 * cache duration and otherwise ask the server. Starting and halting clear the whole cache before
 * contacting the server and then store the server's answer for that user. Listing all running
 * stopwatches, halting several at once and updating a comment are not served here and throw.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using AccountSetting = CommonAppBaseNetStandard.DataObjects.AccountSetting;
using CommonAppBaseNetStandard.APIEntities;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Enums;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.SyncManagers;
using CommonAppBaseNetStandard.Synchronization;
using CommonAppBaseNetStandard.UI;
using FluentValidation;

namespace CommonAppBaseNetStandard.EntityServices
{
    public class OnlineStopWatchService : IStopWatchService
    {
        // Leave the Tuple of this field! see comment below
        static readonly ConcurrentDictionary<int, Tuple<DateTime, IApiTimeEntry>> _cachedRunningStopWatches = new ConcurrentDictionary<int, Tuple<DateTime, IApiTimeEntry>>();


        /// <summary>
        /// A cached entry stored at 10:00:00 is used until 10:02:00, after which the server is
        /// asked again.
        /// </summary>
        private const int StopWatchTimeEntryCacheDuration = 120; // seconds -> used to be 60 but it caused wrong times when the user fills out the time entry details screen
        readonly ILMTODataClient _odataclient;
        private readonly TimeEntriesEntityService _timeEntriesEntityService;
        private readonly IAccountSettingsService<AccountSetting> _accountSettingsService;
        private readonly IMyUserDialogs _userDialogs;

        public OnlineStopWatchService(TimeEntriesEntityService timeEntriesEntityService, IAccountSettingsService<AccountSetting> accountSettingsService, IMyUserDialogs userDialogs, ILMTODataClient odataclient)
        {
            _odataclient = odataclient;
            _timeEntriesEntityService = timeEntriesEntityService;
            _userDialogs = userDialogs;
        }

        public async Task<TimeEntry> GetRunningStopWatch(int userID)
        {
            // A cache miss and an expired entry both come back as null.
            IApiTimeEntry cachedResult = TryGetStopWatchFromCache(userID);

            if (cachedResult == null)
            {
                // The loading indicator is hidden even when the server call throws, and an
                // exception then skips the cache update.
                try
                {
                    _userDialogs.ShowLoading(PortableResources.OnlineStopWatchService_GetRunningStopWatch_Loading_Stopwatch___);
                    cachedResult = await _odataclient.GetRunningStopWatch(userID);
                }
                finally
                {
                    _userDialogs.HideLoading();
                }

                // Stores the server answer even when it is null, with a fresh timestamp.
                CacheAddOrUpdate(userID, cachedResult);
            }

            // The cached value is cast to the concrete ApiTimeEntry type for conversion, and a
            // null result stays null.
            return cachedResult != null ? ApiTimeEntry.ToTimeEntry((ApiTimeEntry)cachedResult) : null;
        }

        void CacheAddOrUpdate(int userID, IApiTimeEntry apiTimeEntry)
        {
            // Adding and replacing both write the current time, so every write restarts the cache
            // duration.
            _cachedRunningStopWatches.AddOrUpdate(userID, i => Tuple.Create(DateTime.Now, apiTimeEntry), (i, tuple) => Tuple.Create(DateTime.Now, apiTimeEntry));
        }

        private IApiTimeEntry TryGetStopWatchFromCache(int userID)
        {
            Tuple<DateTime, IApiTimeEntry> timedResult = null;
            _cachedRunningStopWatches.TryGetValue(userID, out timedResult);

            // The entry is accepted only if its timestamp is later than now minus the cache
            // duration.
            if (timedResult != null)
            {
                // check if tuple is not too old
                if (timedResult.Item1 > DateTime.Now.AddSeconds(-StopWatchTimeEntryCacheDuration))
                {
                    return timedResult.Item2;
                }
            }

            return null;
        }

        public async Task<IList<TimeEntry>> GetRunningStopWatches()
        {
            throw new NotImplementedException("OnlineStopWatchService.GetRunningStopWatches should never be called ");
        }

        public async Task<TimeEntry> HaltStopWatchAsync(int userID, string newComment)
        {
            var stopWatch = await GetRunningStopWatch(userID);
            // Coordinates are attached before the entry is sent, so the server receives them with
            // the halt request.
            await _timeEntriesEntityService.RetrieveAndSetGPSCoordinates(new[] { stopWatch });

            // Clears the cached stopwatches of all users, not only this one.
            _cachedRunningStopWatches.Clear();

            if (newComment != null)
            {
                stopWatch.Comment = newComment;
            }

            // The server's answer is taken as the result, so the returned entry holds the times
            // decided by the server.
            var result = await _odataclient.HaltStopWatch(stopWatch);

            // if the server no longer reports a running stopwatch, cache that no stopwatch is running for this user
            if (result.TypeID != (int)TimeEntryType.StopWatch)
            {
                CacheAddOrUpdate(userID, null);
            }

            return ApiTimeEntry.ToTimeEntry(result);
        }

        public async Task<IList<TimeEntry>> HaltStopWatchesAsync(IList<TimeEntry> timeEntries = null, bool visibleConfirmation = false)
        {
            throw new NotImplementedException("OnlineStopWatchService.HaltStopWatchesAsync should never be called ");
        }

        public async Task UpdateStopWatchComment(int userID, string Comment)
        {
            throw new NotImplementedException("OnlineStopWatchService.UpdateStopWatchComment should never be called ");
        }

        public async Task StartStopWatch(List<TimeEntry> timeEntries)
        {
            // Only one entry is accepted, because the server call below starts a single stopwatch.
            if (timeEntries.Count != 1) throw new ValidationException("OnlineStopWatchService cannot save a list of more than one time entry at the same time!");

            // The user ID is read before the server call, so the cache can be keyed by it later.
            var userID = timeEntries.First().UserID;

            await _timeEntriesEntityService.RetrieveAndSetGPSCoordinates(timeEntries);

            // clear cache since stop watch status may not be up to date on phone
            _cachedRunningStopWatches.Clear();

            IApiTimeEntry result;

            // if not all entities have been synced (because of connection problems), then we need to synchronized first. 
            // The synchronization ID should help to ensure that the resulting task id of the time entry exists on the server already
            if (timeEntries.Any(t => t.TaskID < 0 || t.ProjectID < 0))
            {
                // When synchronization does not succeed, the start is abandoned with the sync
                // error message and the server is never contacted.
                var syncResult = await DependencyInjectorBase.CreateInstance<IDomainSyncManager>().Synchronize();
                if (syncResult.ResultType != DomainSynchronizationResultType.Success)
                {
                    throw new Exception(syncResult.ErrorMessage);
                }
            }

            // Single also holds because of the count check above.
            result = await _odataclient.StartStopWatch(timeEntries.Single());

            // The result is cached only when the server reports a running stopwatch; otherwise the
            // cache stays cleared and the next read asks the server.
            if (result.TypeID == (int)TimeEntryType.StopWatch)
            {
                CacheAddOrUpdate(userID, result);
            }
        }

    }
}
