/*
 * Extends the generic time entry service with stop watch access, copying an entry as a timer,
 * deletion with confirmation, break insertion, and checks on writeability and linked resources.
 */
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.MiscServices;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;

namespace CommonAppBaseNetStandard.EntityServices
{
    public interface ITimeEntriesEntityService : IEntityService<TimeEntry>
    {
        IStopWatchService StopWatchService { get; }
        TimeEntry LastCreatedTimeEntry { get; }
        Task<TimeEntry> CopyAsTimerAsync(int timeEntryID, Guid? clientSideID);
        Task DeleteWithConfirmation(IList<int> toDelete, Func<Task> onSuccessAction = null);
        Task InsertBreak(TimeEntry timeEntry, DateTime startTime, DateTime EndTime);
        /// <summary>
        /// This overload takes a numeric ID plus an optional client-side Guid, alongside the
        /// inherited Load(int, bool).
        /// </summary>
        TimeEntry Load(int timeEntryID, Guid? clientSideID);
        /// <summary>
        /// The action is a Func&lt;Task&gt;, so the work passed in is asynchronous and can be
        /// awaited by this method.
        /// </summary>
        Task DoIfTimeEntryIsWriteable(TimeEntry timeEntry, Func<Task> action);

        /// <returns><c>null</c> if time entry can be edited, otherwise a <c>string</c> containing an error message why it cannot be edited</returns>
        string IsTimeEntryWriteable(TimeEntry timeEntry);


        string AreLinkedResourcesActive(TimeEntry timeEntry);
    }
}
