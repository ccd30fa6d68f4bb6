/*
 * Generic persistence contract for one data object type. It covers queries by expression, raw SQL
 * or ID, adds, updates, deletes, transactions and a debugging dump. Several members return the
 * repository itself so calls can be chained.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System;

namespace CommonAppBaseNetStandard.DataLayer
{    
    public interface IRepository<TDataObject>
    {        
        IEnumerable<TDataObject> LoadAll(Expression<Func<TDataObject, bool>> criteria, bool recursive = false);

        IEnumerable<TDataObject> LoadAll(string sqlStatement, params object[] args);

        IEnumerable<TDataObject> LoadAll(bool recursive = false);
		        
        TDataObject Load(int id, bool recursive = false);

        bool Exists(int id);

        Task<IRepository<TDataObject>> AddAsync(IEnumerable<TDataObject> toSave);
        
        Task<IRepository<TDataObject>> AddAsync(TDataObject toSave);

        /// <summary>
        /// Delete and the predicate DeleteAll are synchronous, while the parameterless DeleteAll
        /// returns a Task and must be awaited.
        /// </summary>
        IRepository<TDataObject> Delete(int id);

        Task<IRepository<TDataObject>> DeleteAll();

        IRepository<TDataObject> DeleteAll(Expression<Func<TDataObject, bool>> predicate);
        
        IRepository<TDataObject> Update(TDataObject updatedEntity);
        IRepository<TDataObject> AddOrUpdate(TDataObject dataObject);        
        IEnumerable<TDataObject> FindDuplicates(TDataObject toCompare);

        Task RunInTransaction(Func<Task> action);

        TDataObject LoadFirstOrDefault(Expression<Func<TDataObject, bool>> criteria);

        /// <summary>
        /// This method takes IDataObject rather than TDataObject, and so do
        /// AddAsyncWithoutValidation and AddAllWithoutValidation. The compiler therefore does not
        /// restrict these calls to this repository's entity type.
        /// </summary>
        void UpdateWithoutValidation(IDataObject updatedEntity);

        Task<IRepository<TDataObject>> AddAsyncWithoutValidation(IDataObject toSave);
        /// <summary>
        /// The new() constraint means the target type must have a public parameterless constructor.
        /// </summary>
        IEnumerable<TCustomType> LoadAllToCustomType<TCustomType>(string sqlStatement, params object[] args) where TCustomType : new();
        void RunSqlQuery(string deleteFromTimeentryWhereIDAndEndtime, params object[] parameters);
        void AssertTransactionRunning();
    
        bool TransactionIsRunning { get;  }

        void DumpEntitiesTable();
        void AddAllWithoutValidation(IEnumerable<IDataObject> toSave);
    }
}
