using System.Collections.Generic;
using SQLite;

namespace CommonAppBaseNetStandard
{
    public partial class SynchronizationDatabaseTable
    {
        /// <summary>
        /// the open connection to the synchronization records, by day
        /// </summary>
        private static readonly Dictionary<string, SQLiteAsyncConnection> CurrentDatabase = new Dictionary<string, SQLiteAsyncConnection>();
    }
}
