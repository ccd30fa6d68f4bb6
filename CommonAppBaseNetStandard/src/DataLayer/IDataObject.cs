using System;

namespace CommonAppBaseNetStandard.DataLayer
{    
    /// <summary>
    /// should be implemented by persistent classes (POCOs allowed to be persisted by crud-repository)
    /// </summary>
    public interface IDataObject
    {       
        bool Synchronized { get; }
        
        /// <summary>
        /// Settable, unlike Synchronized, so the flag can be changed by code outside the object.
        /// </summary>
        bool ChangedSinceLastSynchronization { get; set; }
        
        int ID { get; set; }
        
        DateTime CreationTime { get; set; }
        
        DateTime LastChangeTime { get; set; }

        /// <summary>
        /// Nullable: it stays empty until a sync has taken place.
        /// </summary>
        DateTime? LastSyncTime { get; set; }

        string LastSyncError { get; set; }

        /// <summary>
        /// Nullable, so a missing value cannot be told apart from a cleared one without
        /// LastSyncError.
        /// </summary>
        DateTime? LastSyncErrorTime { get; set; }

        /// <summary>
        /// <c>true</c> if this entity is to be uploaded in one of the next synchronization cycles
        /// </summary>
        bool MustBeUploaded { get; }

        void OnCreated();

        bool ReadOnly { get; set; }

        /// <summary>
        /// client and device driven entities (client, resource, department, task, timeentry, ...) should ignore this
        /// </summary>
        bool DiscardClientSideChanges { get; set; }
    }
}
