using System;

namespace CommonAppBaseNetStandard.Synchronization
{
    /// <summary>
    /// an entity of one of the server's entity sets
    /// </summary>
    public interface IApiCollectionEntity
    {
        int ID { get; set; }
        /// <summary>
        /// Compared with the last sync time to pick the entities to download, e.g. LastChangeTime
        /// &gt;= lastSyncTime for users.
        /// </summary>
        DateTime LastChangeTime { get; set; }
    }
}
