/*
 * Reads, starts and halts stop watch time entries, either per user or in bulk, and updates the
 * comment on a user's stop watch.
 */
using CommonAppBaseNetStandard.DataObjects;
using System.Collections.Generic;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;

namespace CommonAppBaseNetStandard.MiscServices
{
    public interface IStopWatchService
    {
        Task<TimeEntry> GetRunningStopWatch(int userID);

        Task<IList<TimeEntry>> GetRunningStopWatches();

        /// <returns>the halted stop watch</returns>
        Task<TimeEntry> HaltStopWatchAsync(int userID, string newComment = null);

        /// <summary>
        /// Both parameters are optional, so a call with no arguments passes a null list and
        /// visibleConfirmation set to false.
        /// </summary>
        Task<IList<TimeEntry>> HaltStopWatchesAsync(IList<TimeEntry> timeEntries = null, bool visibleConfirmation = false);

        Task UpdateStopWatchComment(int userID, string Comment);

        Task StartStopWatch(List<TimeEntry> timeEntries);
    }
}
