/*
 * The server's digest since a given time: total and changed counts for projects, clients, tasks
 * and users, changed time entries, deleted time entry IDs as one string, and the server's clock.
 */
using System;

namespace CommonAppBaseNetStandard.Synchronization
{
    /// <summary>
    /// the server's summary of what changed since a given time
    /// </summary>
    public interface IChangesDigest
    {
        int TotalProjects { get; set; }
        int ChangedProjects { get; set; }
        int TotalClients { get; set; }
        int ChangedClients { get; set; }
        int TotalTasks { get; set; }
        int ChangedTasks { get; set; }
        int TotalUsers { get; set; }
        int ChangedUsers { get; set; }
        int ChangedTimeEntries { get; set; }
        string DeletedTimeEntryIDs { get; set; }
        /// <summary>
        /// This is the server's time, independent of the device's DateTimeProvider.
        /// </summary>
        DateTime CurrentServerTime { get; set; }
    }
}
