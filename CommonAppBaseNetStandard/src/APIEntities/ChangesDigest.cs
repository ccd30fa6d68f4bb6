/*
 * Summarizes server-side changes for one synchronization round. It gives total and changed counts
 * for projects, clients, tasks and users, a changed count and deleted IDs for time entries, and
 * the server's current time.
 */
using CommonAppBaseNetStandard.Synchronization;
using System;

namespace CommonAppBaseNetStandard.APIEntities
{
    public class ChangesDigest : IChangesDigest
    {
        #region IChangesDigest
        public int TotalProjects { get; set; }
        public int ChangedProjects { get; set; }
        public int TotalClients { get; set; }
        public int ChangedClients { get; set; }
        public int TotalTasks { get; set; }
        public int ChangedTasks { get; set; }
        public int TotalUsers { get; set; }
        public int ChangedUsers { get; set; }
        public int ChangedTimeEntries { get; set; }
        /// <summary>
        /// This is a single string rather than a collection, which fits the string overload of
        /// IEntitySyncManager.DeleteServerSideDeletedEntities.
        /// </summary>
        public string DeletedTimeEntryIDs { get; set; }
        public DateTime CurrentServerTime { get; set; }

        #endregion
    }
}
