/*
 * Row of the SynchronizationRecord SQLite table describing one entity change to sync, with its
 * date, sync state and any error.
 */
using System;
using CommonAppBase;
using SQLite;

namespace CommonAppBaseNetStandard
{
    public class SynchronizationRecord
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public DateTime DateAdded { get; set; }

        public int? EntityId { get; set; }

        public string EntityType { get; set; }

        public string SynchronizationType { get; set; }

        /// <summary>
        /// A null value is treated the same as false by the queries.
        /// </summary>
        public bool? IsSyncronized { get; set; }

        public string SyncronizationErrorMessage { get; set; }
    }
}
