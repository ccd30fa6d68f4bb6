/*
 * Stores synchronization records in a per-user SQLite file inside a local "Offline" folder,
 * blocking on the async SQLite calls. Each public method first calls CreateConnection, runs one
 * command or query, starts closing the connection without waiting, and then clears the field.
 * Connections are kept in CurrentDatabase under the key DateTime.Now.GetFriendlyDay().
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonAppBase.UtilityClasses;
using PCLStorage;
using SQLite;

namespace CommonAppBaseNetStandard
{
    public partial class SynchronizationDatabaseTable
    {
        /// <summary>
        /// Holds a connection only during a single public call; every public method resets it to
        /// null at the end.
        /// </summary>
        private SQLiteAsyncConnection _connection;

        private void CreateConnection()
        {
            // A connection already stored under today's key is reused, which skips creating the
            // folder, file and table.
            if (CurrentDatabase.ContainsKey(DateTime.Now.GetFriendlyDay()))
            {
                _connection = CurrentDatabase[DateTime.Now.GetFriendlyDay()];
                return;
            }

            var offlineFolder = FileSystem.Current.LocalStorage.CreateFolderAsync("Offline", CreationCollisionOption.OpenIfExists).Result;
            // One file per AppSettings.UserId keeps the records of each user apart; OpenIfExists
            // keeps existing data.
            var databaseFile = offlineFolder.CreateFileAsync($"synchronization-{AppSettings.UserId}.db", CreationCollisionOption.OpenIfExists).Result;

            _connection = new SQLiteAsyncConnection(databaseFile.Path);

            // Makes sure the table exists before any query runs.
            _connection.CreateTableAsync<SynchronizationRecord>().Wait();

            CurrentDatabase[DateTime.Now.GetFriendlyDay()] = _connection;
        }
        
        public void DeleteOldData()
        {
            CreateConnection();

            // Removes records added more than six months before now: a record added seven months
            // ago is deleted, and one added five months ago is kept.
            _connection.ExecuteAsync("DELETE FROM SynchronizationRecord WHERE DateAdded < ?;", DateTime.Now.AddMonths(-6)).Wait();

            // The close is only started; ConfigureAwait does not wait for it to finish.
            _connection.CloseAsync().ConfigureAwait(false);

            _connection = null;
        }

        public void Insert(SynchronizationRecord item)
        {
            CreateConnection();

            _connection.InsertAsync(item).Wait();

            _connection.CloseAsync().ConfigureAwait(false);

            _connection = null;
        }

        public List<SynchronizationRecord> GetNonSynchronizedSynchronizationRecord(SynchronizationType synchronizationType)
        {
            CreateConnection();

            // A null IsSyncronized also counts as not synchronized, and the type is compared by
            // its enum name, for example "Create".
            var results = _connection.Table<SynchronizationRecord>().Where(i => (i.IsSyncronized == null || i.IsSyncronized != true) && i.SynchronizationType == synchronizationType.ToString()).ToListAsync().Result;

            _connection.CloseAsync().ConfigureAwait(false);

            _connection = null;

            return results;
        }


        public List<SynchronizationRecord> GetNonSynchronizedSynchronizationRecords()
        {
            CreateConnection();

            var results = _connection.Table<SynchronizationRecord>().Where(i => i.IsSyncronized == null || i.IsSyncronized != true).ToListAsync().Result;

            _connection.CloseAsync().ConfigureAwait(false);

            _connection = null;

            return results;
        }

        public List<SynchronizationRecord> GetSyncronizationErrors()
        {
            CreateConnection();

            // Returns records with an error message whatever their IsSyncronized value.
            var results = _connection.Table<SynchronizationRecord>().Where(i => i.SyncronizationErrorMessage != null).ToListAsync().Result;

            _connection.CloseAsync().ConfigureAwait(false);

            _connection = null;

            return results;
        }

        public void ClearCache()
        {
            CreateConnection();

            // Deletes every record regardless of age or state.
            _connection.ExecuteAsync("DELETE FROM SynchronizationRecord").Wait();

            _connection.CloseAsync().ConfigureAwait(false);

            _connection = null;
        }
    }
}
