/*
 * Wraps a SQLite connection to the app's local database file and manages its schema. It creates
 * tables with foreign key clauses added to the generated SQL, drops them, and migrates an existing
 * file to the version stored in the DBSchema table. The constructor opens the file under the
 * client's data path in full-mutex mode and turns on foreign key enforcement before anything else
 * runs. InitDBSchemaIfNecessary is the start-up entry point: it creates the schema on a fresh
 * file, rebuilds it when the version row is missing, and applies column migrations otherwise. An
 * async RunInTransaction overload runs asynchronous work one caller at a time behind a single-slot
 * semaphore.
 */
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.UI;
using SQLite;
using SQLiteNetExtensions.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;

namespace CommonAppBaseNetStandard.SQLiteExtensions
{
    public class LMTDB : SQLiteConnection, ILMTDB
    {
        public const string DbPath = "LMTClientV2.sqlite";
        /// <summary>
        /// InitDBSchema writes this version into DBSchema, and InitDBSchemaIfNecessary requires it
        /// after migrating. Raising it needs a matching UpdateDbSchemaIfNecessary call that carries
        /// the statements for the new version.
        /// </summary>
        private const int LatestSchemaVersion = 2;

        /// <summary>
        /// An initial count of one lets only one async transaction run at a time. The synchronous
        /// base RunInTransaction used by DropAllTables and InitDBSchema does not take this
        /// semaphore.
        /// </summary>
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1);

        private readonly IDependencyInjector _dependencyInjector;

        public async Task RunInTransaction(Func<Task> task)
        {
            // The wait comes before BeginTransaction, so a second caller cannot begin while the
            // first is still awaiting its task.
            await _semaphore.WaitAsync();
            try
            {
                base.BeginTransaction();
                await task.Invoke();
                Commit();
            }
            catch
            {
                // An exception from the task or from Commit rolls back and is rethrown unchanged.
                // The finally block releases the semaphore on both paths.
                Rollback();
                throw;
            }
            finally
            {
                _semaphore.Release();
            }
        }


        public LMTDB(IClientSpecificParameters osApi, IDependencyInjector dependencyInjector)
            : base(System.IO.Path.Combine(osApi.DataPath, DbPath), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.FullMutex, true)
        {
            this._dependencyInjector = dependencyInjector;
            this.EnableForeignKeys();
        }

        public bool DisableForeignKeyConstraints { get; set; }
        public bool DisableEntityValidationOnRepositoryWrites { get; set; } = false;
        public bool Synchronizing { get; set; } = false;
        public bool ForeignKeysAreEnabled
        {
            get
            {
                // SQLite reports 1 when enforcement is on and 0 when it is off.
                var result = ExecuteScalar<int>(@"PRAGMA foreign_keys");
                return result == 1;
            }
        }

        public void DropAndRecreateAllTables()
        {
            this.DropAllTables();
            this.InitDBSchema();
            // Subscribers are told only after the new schema exists.
            OnDBResetEvent?.Invoke();
        }

        public void DropAllTables()
        {
            // Rows are deleted before the transaction starts, so the version row is gone before
            // any table is dropped.
            this.DeleteAll<DBSchema>();
            this.RunInTransaction
                (
                () =>
                {
                    // Tables are dropped in roughly the reverse of the creation order in
                    // InitDBSchema, with TimeEntry first.
                    this.DropTable<TimeEntry>();
                    this.DropTable<Project>();
                    this.DropTable<Client>();
                    this.DropTable<DataObjects.Task>();
                    this.DropTable<User>();
                    this.DropTable<Department>();
                    this.DropTable<AccountSettingsTableRow>();
                    this.DropTable<DBSchema>();
                }
                );
        }



        public void InitDBSchemaIfNecessary()
        {
            // Each value holds the table's CREATE statement at index 0, or null when the table
            // does not exist, followed by its index statements.
            var tableDecriptions = new Dictionary<string, List<string>>
            {
                { nameof(Department),  this.GetTableDescription<Department>() },
                { nameof(Project),  this.GetTableDescription<Project>() },
                { nameof(DataObjects.User),  this.GetTableDescription<DataObjects.User>() },
                { nameof(DataObjects.Client),  this.GetTableDescription<DataObjects.Client>() },
                { nameof(DataObjects.Task),  this.GetTableDescription<DataObjects.Task>() },
                { nameof(TimeEntry),  this.GetTableDescription<TimeEntry>() },
                { nameof(AccountSettingsTableRow),  this.GetTableDescription<AccountSettingsTableRow>() },
                { nameof(DBSchema),  this.GetTableDescription<DBSchema>() }
            };
            // Missing tables are reported only when at least one other data table exists, that is,
            // when the schema is partly present; an empty file reports nothing. For example, if
            // Project exists but TimeEntry does not, one error with TableName TimeEntry is
            // tracked. Nothing here creates the missing tables.
            if (tableDecriptions.Where(t => t.Key != nameof(DBSchema)).Any(t => t.Value.FirstOrDefault() != null))
            {
                if (tableDecriptions.Where(t => t.Key != nameof(DBSchema)).Any(t => t.Value.FirstOrDefault() == null))
                {
                    var missingTables = tableDecriptions.Where(t => t.Key != nameof(DBSchema) && t.Value.FirstOrDefault() == null);
                    foreach (var task in missingTables)
                    {
                        _dependencyInjector.CreateInstance<IAnalyticsService>().TrackError(new TableMissiongException("Table Completely Missing"), new Dictionary<string, string> { { "TableName", task.Key } });
                    }
                }
            }


            DBSchema GetDbSchema()
            {
                // Returns null when the DBSchema table has no row.
                return this.Query<DBSchema>("select * from dbschema").FirstOrDefault();
            }

            void UpdateDbSchemaIfNecessary(DBSchema dbSchema, int targetVersion, IEnumerable<string> schemaMigrationQueries)
            {
                // Migrations run only when the stored version is below the target. For example,
                // version 1 with target 2 executes the ten ALTERs and stamps 2, while version 2
                // skips everything. If the version read back is still below the target, the method
                // throws.
                if (dbSchema.DBSchemaVersion < targetVersion)
                {
                    GetTableDescription<TimeEntry>();
                    foreach (var updateToNewSchema in schemaMigrationQueries)
                    {
                        Execute(updateToNewSchema);
                    }
                    Execute("UPDATE DBSchema set DBSchemaVersion =" + targetVersion);
                    GetTableDescription<TimeEntry>();
                    dbSchema = GetDbSchema();
                    if (dbSchema.DBSchemaVersion < targetVersion)
                    {
                        throw new Exception("Cannot update Database schema! The db schema version is still " + dbSchema.DBSchemaVersion);
                    }
                }
            }


            // A missing DBSchema table means a new database, so the full schema is created at
            // LatestSchemaVersion and no migration is needed.
            if (this.GetTableDescription<DBSchema>().FirstOrDefault() == null)
            {
                this.InitDBSchema();
                return;
            }

            var dbSchema_1 = GetDbSchema();

            // A DBSchema table with no row is handled by dropping and recreating every table,
            // which also raises OnDBResetEvent.
            if (dbSchema_1 == null)
            {
                this.DropAndRecreateAllTables();
                dbSchema_1 = GetDbSchema();
            }

            GetTableDescription<TimeEntry>();

            // The migration to version 2 adds the text columns Custom6 to Custom15 to TimeEntry.
            UpdateDbSchemaIfNecessary(dbSchema_1, 2, new List<string> { "ALTER TABLE TimeEntry ADD COLUMN Custom6 VARCHAR(50)",
                    "ALTER TABLE TimeEntry ADD COLUMN Custom7 VARCHAR(50)",
                    "ALTER TABLE TimeEntry ADD COLUMN Custom8 VARCHAR(50)",
                    "ALTER TABLE TimeEntry ADD COLUMN Custom9 VARCHAR(50)",
                    "ALTER TABLE TimeEntry ADD COLUMN Custom10 VARCHAR(50)",
                    "ALTER TABLE TimeEntry ADD COLUMN Custom11 VARCHAR(50)",
                    "ALTER TABLE TimeEntry ADD COLUMN Custom12 VARCHAR(50)",
                    "ALTER TABLE TimeEntry ADD COLUMN Custom13 VARCHAR(50)",
                    "ALTER TABLE TimeEntry ADD COLUMN Custom14 VARCHAR(50)",
                    "ALTER TABLE TimeEntry ADD COLUMN Custom15 VARCHAR(50)"});

            // getting the schema again to be able to check it
            dbSchema_1 = GetDbSchema();

            // A version above LatestSchemaVersion, such as 3, passes through the migration
            // untouched and fails here.
            if (LatestSchemaVersion != dbSchema_1.DBSchemaVersion)
            {
                throw new Exception($"DB Has unexpected schema {dbSchema_1.DBSchemaVersion} instead of {LatestSchemaVersion}");
            }
        }

        public string DataBasePath => this.DatabasePath;
        /// <summary>
        /// Row type for the raw sqlite_master queries; the Sql property receives the column aliased
        /// as Sql.
        /// </summary>
        private class TableDescription
        {
            public string Sql { get; set; } // sql as Sql is clumsy, but formatting in sql requires it
        }

        public static bool JustInitializedDBSchema = false;

        public static readonly Queue<String> LastCommandsLog = new Queue<string>();

        public void InitDBSchema()
        {
            // The synchronous base RunInTransaction creates all tables and the version row
            // together or none of them.
            this.RunInTransaction(
                () =>
                {
                    // Referenced tables are created before the tables whose foreign keys point at
                    // them, so each REFERENCES clause names a table that already exists.
                    this.CreateTable<DBSchema>();
                    this.CreateTableWithForeignKeys<Department>();
                    this.CreateTableWithForeignKeys<Client>();
                    this.CreateTableWithForeignKeys<Project>();
                    this.CreateTableWithForeignKeys<DataObjects.Task>();
                    this.CreateTableWithForeignKeys<User>();
                    this.CreateTableWithForeignKeys<TimeEntry>();
                    this.CreateTableWithForeignKeys<AccountSettingsTableRow>();
                    this.Insert(new DBSchema() { DBSchemaVersion = LatestSchemaVersion });
                });
        }


        public event DbResetEventHandler OnDBResetEvent;
        public delegate void DbResetEventHandler();

        private void EnableForeignKeys()
        {
            Execute(@"PRAGMA foreign_keys = ON");
            var foreignKeyPragmaResult = this.ExecuteScalar<int>(@"PRAGMA foreign_keys");
            if (foreignKeyPragmaResult != 1)
            {
                throw new Exception("could not enable foreign keys!");
            }
        }

        public class TableMissiongException : Exception
        {
            public TableMissiongException(string tableCompletelyMissing)
            {
            }
        }

        private void CreateTableWithForeignKeys<T>()
        {
            // The check runs before CreateTable, so a table that already existed keeps its data
            // and its definition.
            var tableExisted = this.GetTableDescription<T>().FirstOrDefault() != null;
            this.CreateTable<T>();
            if (tableExisted)
            {
                return;
            }
            // For a new table, the SQL that CreateTable generated is captured and the table is
            // dropped, so it can be recreated from that SQL with FOREIGN KEY clauses added.
            var txt = this.GetTableDescription<T>();
            this.DropTable<T>();
            // The referenced table is the lowercased name of the Type argument of the attribute's
            // constructor. For example, [ForeignKey(typeof(Project))] on ProjectID yields FOREIGN
            // KEY (ProjectID) REFERENCES project(ID); SQLite matches table names without regard to
            // case.
            foreach (var a in typeof(T).GetRuntimeProperties().Select(p => new
            {
                p,
                foreignKeyAttribute = p.CustomAttributes.FirstOrDefault(a => a.AttributeType == typeof(ForeignKeyAttribute))
            }).Where(a => a.foreignKeyAttribute != null).Select(a => new
            { ForeignKeyName = a.p.Name, ReferencedEntityType = ((string)((dynamic)a.foreignKeyAttribute.ConstructorArguments.FirstOrDefault(f => f.ArgumentType == typeof(Type)).Value).Name).ToLower() }))
            {
                // Each clause is inserted two characters before the end of the stored CREATE
                // statement, and each pass extends the string left by the previous one.
                txt[0] = txt[0].Insert(txt[0].Length - 2, $", FOREIGN KEY ({a.ForeignKeyName}) REFERENCES {a.ReferencedEntityType}(ID)");
            }
            // The CREATE statement runs first and its index statements follow, since the indexes
            // need the table to exist again.
            foreach (var sqlcommand in txt)
            {
                this.Execute(sqlcommand);
            }
        }
        /// <summary>
        /// The type name is concatenated into both queries, so the class name must match the table
        /// name.
        /// </summary>
        private List<string> GetTableDescription<T>()
        {
            string sql = @"SELECT sql as Sql FROM sqlite_master where type = 'table' and name='" + typeof(T).Name + @"' ;";
            // The ?. operator keeps a null entry at index 0 rather than an empty list when the
            // table is absent, and callers test this with FirstOrDefault() != null.
            List<string> res = new List<string>() { this.Query<TableDescription>(sql).FirstOrDefault()?.Sql };
            string sqlIdx = @"select sql as Sql
            FROM sqlite_master
            WHERE type = 'index'
            and tbl_name = '" + typeof(T).Name + "'";
            foreach (var descr in this.Query<TableDescription>(sqlIdx))
            {
                res.Add(descr.Sql + ";");
            }
            return res;
        }
    }
}
