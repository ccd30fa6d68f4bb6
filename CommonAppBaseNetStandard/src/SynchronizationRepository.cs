/*
 * Passes old-data cleanup, insert and clear-cache calls to one SynchronizationDatabaseTable
 * created with the repository.
 */
namespace CommonAppBaseNetStandard
{
    public class SynchronizationRepository
    {
        /// <summary>
        /// Holds no connection itself; the table opens a connection and releases it within each
        /// call.
        /// </summary>
        private readonly SynchronizationDatabaseTable _syncRecordTable;

        public SynchronizationRepository()
        {
            _syncRecordTable = new SynchronizationDatabaseTable();
        }

        public void DeleteOldData()
        {
            _syncRecordTable.DeleteOldData();
        }

        public void Insert(SynchronizationRecord synchronizationRecord)
        {
            _syncRecordTable.Insert(synchronizationRecord);
        }

        public void ClearCache()
        {
            _syncRecordTable.ClearCache();
        }
    }
}
