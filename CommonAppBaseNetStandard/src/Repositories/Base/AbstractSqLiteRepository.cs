/*
 * Implements the repository contract over an LMTDB SQLite connection. Reads go through table
 * queries, raw SQL or the extension "with children" calls, and writes go through Insert, Update
 * and Delete. Update and the Add overloads first run Validate, which checks the ID against
 * existing rows with Exists and then applies the validator passed to SetValidator, so SetValidator
 * must be called before those writes. Adds with no ID get a negative local ID below every stored
 * ID. Adds call AssertTransactionRunning, which reports to analytics but lets the write continue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.SQLiteExtensions;
using CommonAppBaseNetStandard.Validation;
using SQLite;
using FluentValidation;
using SQLiteNetExtensions.Extensions;

namespace CommonAppBaseNetStandard.Repositories.Base
{
    public abstract class AbstractSqLiteRepository<TDataObject> : AbstractRepositoryBase<TDataObject>
        where TDataObject : class, IDataObject, new()
    {
        /// <summary>
        /// Private exception type created only as the error object handed to analytics in
        /// AssertTransactionRunning; it is not thrown.
        /// </summary>
        private class WriteAccessWithoutTransactionException : Exception
        {
            public WriteAccessWithoutTransactionException(string error) : base(error)
            {
            }
        }

        /// <summary>
        /// Null until a derived class calls SetValidator; Validate calls it for every validated
        /// write.
        /// </summary>
        private IEntityValidator<TDataObject> _validator;

        public AbstractSqLiteRepository(LMTDB db)
        {
            DataBase = db;
        }

        protected void SetValidator(IEntityValidator<TDataObject> validator)
        {
            _validator = validator;
        }

        /// <summary>
        /// Reads the same connection flag as DbIsInTransaction below.
        /// </summary>
        public override bool TransactionIsRunning => DataBase.IsInTransaction;
        private LMTDB DataBase { get; }

        protected override bool DbIsInTransaction => DataBase.IsInTransaction;

        /// <summary>
        /// Creates a new deferred query on each access; rows are read only when it is enumerated.
        /// </summary>
        private TableQuery<TDataObject> DataTable => DataBase.Table<TDataObject>();

        private bool ForeignKeysAreEnabled => DataBase.ForeignKeysAreEnabled;

        #region writing methods

        public override void RunSqlQuery(string queryString, params object[] args)
        {
            DataBase.Execute(queryString, args);
        }

        public override void BeginTransaction()
        {
            DataBase.BeginTransaction();
        }

        public override void CommitTransaction()
        {
            DataBase.Commit();
        }

        public override void RollBack()
        {
            DataBase.Rollback();
        }

        public override IRepository<TDataObject> Update(TDataObject updatedEntity)
        {
            // In Update mode, validation throws a ValidationException when no row has this ID,
            // before anything is written.
            Validate(new[] {updatedEntity}, DataOperationMode.Update);

            UpdateWithoutValidation(updatedEntity);
            return this;
        }

        public override void UpdateWithoutValidation(IDataObject updatedEntity)
        {
            DataBase.Update(updatedEntity);
        }
        #endregion

        #region distinct fetching methods

        public override TDataObject Load(int id, bool recursive = false)
        {
            if (recursive)
            {
                // Passing true makes the extension load child relations as well.
                return DataBase.GetWithChildren<TDataObject>(id, true);
            }

            return DataBase.Get<TDataObject>(id);
        }

        public override TDataObject LoadFirstOrDefault(Expression<Func<TDataObject, bool>> criteria)
        {
            return DataBase.Table<TDataObject>().Where(criteria).FirstOrDefault();
        }

        public override IEnumerable<TDataObject> LoadAll(string sqlStatement, params object[] args)
        {
            return DataBase.Query<TDataObject>(sqlStatement, args);
        }

        public override IEnumerable<TCustomType> LoadAllToCustomType<TCustomType>(string sqlStatement, params object[] args)
        {
			return DataBase.Query<TCustomType>(sqlStatement, args);
        }

        public override IEnumerable<TDataObject> LoadAll(
            Expression<Func<TDataObject, bool>> criteria,
            bool recursive
        )
        {
            if (recursive)
            {
                return DataBase.GetAllWithChildren(criteria, true);
            }
            
            // Returns a deferred query, so the SQL runs each time the caller enumerates it.
            return DataBase.Table<TDataObject>().Where(criteria);
        }

        public override IEnumerable<TDataObject> LoadAll(bool recursive = false)
        {
            if (recursive)
            {
                // A null filter loads every row with its children.
                return DataBase.GetAllWithChildren<TDataObject>(null, true);
            }

            return DataTable;
        }

        public override bool Exists(int id)
        {
            var entity = DataBase.Find<TDataObject>(id);

            return entity != null;
        }
        #endregion

        #region distinct saving methods

        public override async Task<IRepository<TDataObject>> AddAsync(IEnumerable<TDataObject> toSave)
        {
            AssertTransactionRunning();
            // Materialises the input once so validation and the insert loop see the same items,
            // even if the source is lazy.
            var saveList = toSave as IList<TDataObject> ?? toSave.ToList();
            Validate(saveList, DataOperationMode.Add);

            foreach (var entity in saveList)
            {
                // The single-entity overload validates each entity again and repeats the
                // transaction check before inserting it.
                await AddAsync(entity);
            }

            return this;
        }

        public override async Task<IRepository<TDataObject>> AddAsyncWithoutValidation(IDataObject toSave)
        {
            AssertTransactionRunning();

            // Stamps the creation time only when the caller left it at its default value.
            if (toSave.CreationTime == default(DateTime))
            {
                toSave.CreationTime = DateTimeProvider.Now;
            }

            if (toSave.ID == 0)
            {
                //check max min local id
                var entity = DataBase.Table<TDataObject>().OrderBy(o => o.ID).FirstOrDefault();
                if (entity != null)
                {
                    // Places the new ID below the current smallest one and never above -1. If the
                    // smallest ID is 5, Math.Min(-1, 4) gives -1. If it is -3, the new ID is -4.
                    toSave.ID = Math.Min(-1, entity.ID - 1);
                }
                else
                {
                    // An empty table starts local IDs at -1.
                    toSave.ID = -1;
                }
            }

            try
            {
                DataBase.Insert(toSave);
            }

            catch (Exception)
            {
                
                throw;
            }
            
            return this;
        }

        public override void AddAllWithoutValidation(IEnumerable<IDataObject> toSave)
        {
            var enumerable = toSave.ToList();
            // Rejects unset (0) and locally generated negative IDs. The whole list is checked
            // before inserting, so a bad entry leaves nothing written.
            if (enumerable.Any(e => e.ID <= 0))
                throw new ApplicationException("Entity with negative or zero id found, aborting bulk insertion!");

            // Passing false for runInTransaction means InsertAll opens no transaction of its own
            // and relies on the caller's.
            DataBase.InsertAll(enumerable, false);
        }

        public override void AssertTransactionRunning()
        {
            //do not run assertion when we are in unit test context
            if (DataBase.DataBasePath.Contains("LMTClientV2Tests"))
                return;

            if (!TransactionIsRunning)
            {
                // Only reports the missing transaction. Execution continues and the write still
                // happens.
                DependencyInjectorBase.CreateInstance<IAnalyticsService>().TrackError(new WriteAccessWithoutTransactionException("Detected in " + typeof(TDataObject).Name + " repository"), null);
            }
        }

        //run anything once to debug by dump db
        public void DumpTable<TObjectType>() where TObjectType : new()
        {
            DataBase.Table<TObjectType>();
        }

        public override async Task<IRepository<TDataObject>> AddAsync(TDataObject toSave)
        {
            AssertTransactionRunning();
            // Add mode throws if a row with this ID already exists. An ID of 0 is looked up too,
            // and the ID is assigned afterwards.
            Validate(new TDataObject[] {toSave}, DataOperationMode.Add);
            await AddAsyncWithoutValidation(toSave);
            return this;
        }

        public override async Task RunInTransaction(Func<Task> action)
        {
            await DataBase.RunInTransaction(action);
        }

        public override IRepository<TDataObject> Delete(int id)
        {
            // Loads the entity by ID first and then deletes that object.
            DataBase.Delete(Load(id));

            return this;
        }

        public override async Task<IRepository<TDataObject>> DeleteAll()
        {
            // Deletes every object returned by a fresh query over the whole table. Nothing is
            // awaited, so the work completes before the task is returned.
            DataBase.DeleteAll(DataTable);
            return this;
        }
        #endregion

        #region validation

        private void Validate(IEnumerable<TDataObject> entities, DataOperationMode operationMode)
        {
            foreach (var entity in entities)
            {
                // The ID rule runs before the validator's field rules. The first failure throws
                // and stops checks on the remaining entities.
                ValidateIdConstraints(entity, operationMode);
                _validator.ValidateAndThrow(entity);
            }
        }

        private void ValidateIdConstraints(IDataObject entity, DataOperationMode operationMode)
        {
            // Each check costs one primary-key lookup through Find, which yields null rather than
            // throwing when no row matches.
            if (operationMode == DataOperationMode.Add && Exists(entity.ID))
            {
                throw new FluentValidation.ValidationException("ID already exists...");
            }
            if (operationMode == DataOperationMode.Update && !Exists(entity.ID))
            {
                throw new FluentValidation.ValidationException("ID does not exist yet...");
            }
        }
        #endregion
    }
}
