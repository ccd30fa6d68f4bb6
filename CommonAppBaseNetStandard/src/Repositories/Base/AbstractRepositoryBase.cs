/*
 * Base class for data-object repositories that builds two composite operations,
 * delete-by-predicate and add-or-update, on abstract primitives that each storage-specific
 * subclass supplies. Both composites block until the asynchronous primitives finish, so they run
 * synchronously on the caller's thread. Each returns the repository itself so that calls can be
 * chained.
 */
using System;
using CommonAppBaseNetStandard.DataLayer;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace CommonAppBaseNetStandard.Repositories.Base
{
    public abstract class AbstractRepositoryBase<TDataObject> : IRepository<TDataObject> where TDataObject : class, IDataObject, new()
    {
        public IRepository<TDataObject> DeleteAll(Expression<Func<TDataObject, bool>> predicate)
        {
            // The deletion runs inside RunInTransaction, so how atomic it is depends on the
            // subclass. GetAwaiter().GetResult() waits for that task and rethrows its exception
            // directly, not wrapped in an AggregateException.
            RunInTransaction(async () =>
            {
                // Matching rows are loaded without related objects (recursive false) and then
                // removed one by one by ID. With no match the loop does nothing, and the
                // repository is still returned.
                var entitiesToDelete = LoadAll(predicate, false);
                foreach (var entity in entitiesToDelete)
                    Delete(entity.ID);
            }).GetAwaiter().GetResult();

            return this;
        }
        public IRepository<TDataObject> AddOrUpdate(TDataObject dataObject)
        {
            // Existence is decided by ID alone: an object whose ID is found is updated, and any
            // other is added. The wait on AddAsync means this call returns only after the add
            // completes.
            if (Exists(dataObject.ID))
                Update(dataObject);
            else
                AddAsync(dataObject).GetAwaiter().GetResult();
            return this;
        }


        protected abstract bool DbIsInTransaction { get; }
        public abstract IEnumerable<TDataObject> LoadAll(Expression<Func<TDataObject, bool>> expression, bool recursive);
        public abstract IEnumerable<TDataObject> LoadAll(bool recursive = false);
        public abstract TDataObject Load(int id, bool recursive = false);
        public abstract bool Exists(int id);
        public abstract Task<IRepository<TDataObject>> AddAsync(IEnumerable<TDataObject> toSave);
        public abstract Task<IRepository<TDataObject>> AddAsync(TDataObject toSave);
        public abstract IRepository<TDataObject> Delete(int id);
        public abstract Task<IRepository<TDataObject>> DeleteAll();
        public abstract IEnumerable<TDataObject> FindDuplicates(TDataObject toCompare);
        public abstract IRepository<TDataObject> Update(TDataObject updatedEntity);
        public abstract Task RunInTransaction(Func<Task> action);
        public abstract void BeginTransaction();
        public abstract void CommitTransaction();
        public abstract void RollBack();
        public abstract IEnumerable<TDataObject> LoadAll(string sqlStatement, params object[] args);
        public abstract IEnumerable<TCustomType> LoadAllToCustomType<TCustomType>(string sqlStatement,
            params object[] args) where TCustomType : new();
        public abstract void RunSqlQuery(string deleteFromTimeentryWhereIDAndEndtime, params object[] parameters);
        public abstract TDataObject LoadFirstOrDefault(Expression<Func<TDataObject, bool>> criteria);
        public abstract void UpdateWithoutValidation(IDataObject updatedEntity);
        public abstract Task<IRepository<TDataObject>> AddAsyncWithoutValidation(IDataObject toSave);
        public abstract void AssertTransactionRunning();
        public abstract bool TransactionIsRunning { get; }
        public abstract void DumpEntitiesTable();
        public abstract void AddAllWithoutValidation(IEnumerable<IDataObject> toSave);
    }
}
