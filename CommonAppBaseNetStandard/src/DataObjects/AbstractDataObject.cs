using System;
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.Helpers;
using Environment = System.Environment;

namespace CommonAppBaseNetStandard.DataObjects
{
	/// <summary>
	/// Abstract data object
	/// </summary>
	public abstract class AbstractDataObject : IDataObject
	{
        [Helper.NotMapped]
        public virtual bool MustBeUploaded
		{
			get {
				// A synchronized object is never uploaded, whatever its error state.
				if (Synchronized)
					return false;

				// Within 15 minutes of a sync error, upload only if changed again. For example, an
				// error at 10:00 blocks an unchanged retry at 10:10 but not at 10:16.
				return LastSyncErrorTime == null || LastSyncErrorTime < DateTimeProvider.Now.AddMinutes(-15) ? true : ChangedSinceLastSynchronization;
			}
		}

		[SQLite.Ignore]
        [Helper.NotMapped]
        public bool Synchronized {
			get {
				// An object with an ID of zero or below never counts as synchronized, whatever its
				// change flag says.
				return ExistsOnServer && !ChangedSinceLastSynchronization;
			}
		}

        [Helper.NotMapped]
        public bool ChangedSinceLastSynchronization { get; set; }

        [SQLite.Indexed]
		public string LastSyncError { get; set; }

		public DateTime? LastSyncErrorTime { get; set; }

        public void OnCreated ()
        {
            CreationTime = DateTimeProvider.Now;
        }

        public bool ReadOnly { get; set; }

        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        [SQLite.PrimaryKey]
		public virtual int ID { get; set; }

        /// <summary>
        /// CreationTime is stored locally only.
        /// </summary>
		[Helper.NotMapped]
		[SQLite.Indexed(Unique=false)]
		public DateTime CreationTime { get; set; }

		/// <summary>
		/// Gets or sets the last change time.
		/// </summary>
		public DateTime LastChangeTime { get; set; }

		/// <summary>
		/// Gets or sets the last sync time in client time.
		/// </summary>
		public DateTime? LastSyncTime { get; set; }

		/// <summary>
		/// Checks if this object's database ID > 0, i.e. if the object has ever been synchronized with the server
		/// </summary>
		[SQLite.Ignore]
        [Helper.NotMapped]
        public bool ExistsOnServer {
			get { return this.ID > 0; }
		}

	    /// <summary>
	    /// Set to true if a field was NULL on the server but isn't allowed to be NULL on the device, so that the changes are not re-transmitted to the server.
	    /// </summary>
        public bool DiscardClientSideChanges { get; set; }
    }
}
