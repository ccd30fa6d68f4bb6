/*
 * Service-level CRUD contract over IDataObject types that mirrors IRepository. It adds
 * hidden-entity handling, cascade deletion and paths that skip validation. Most mutating methods
 * return the service itself, so calls can be chained.
 */
using CommonAppBaseNetStandard.DataLayer;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace CommonAppBaseNetStandard.BusinessLayer
{
    public interface IEntityService<TDataObject>
        where TDataObject : IDataObject
    {
        IEnumerable<TDataObject> LoadAll(Expression<Func<TDataObject, bool>> criteria, bool recursive = false);
        /// <summary>
        /// Takes the same parameters as the criteria overload of LoadAll; the two differ in whether
        /// hidden entities are included.
        /// </summary>
        IEnumerable<TDataObject> LoadAllIncludingHiddenEntities(Expression<Func<TDataObject, bool>> criteria, bool recursive = false);
        IEnumerable<TDataObject> LoadAll(string sqlStatement, params object[] args);
        IEnumerable<TDataObject> LoadAll(bool recursive = false);
        TDataObject Load(int id, bool recursive = false);
        bool Exists(int id);
        Task<IEntityService<TDataObject>> AddAsync(IEnumerable<TDataObject> toSave);
        Task<IEntityService<TDataObject>> AddAsync(TDataObject toSave);
        /// <summary>
        /// Unlike IRepository.Delete, this takes evenIfEntityExistedOnServerSide with no default,
        /// so every caller must pass an explicit choice.
        /// </summary>
        IEntityService<TDataObject> Delete(int id, bool evenIfEntityExistedOnServerSide);
        /// <summary>
        /// Takes an ID like Delete but returns nothing. By default it passes true for server-side
        /// entities and false for locked resources unless the caller overrides them.
        /// </summary>
        void CascadeDelete(int toDelete, bool evenIfEntityExistedOnServerSide = true, bool evenIfResourceIsLocked = false);
        IEntityService<TDataObject> DeleteAll();
        IEntityService<TDataObject> DeleteAll(Expression<Func<TDataObject, bool>> predicate);
        Task<IEntityService<TDataObject>> UpdateAsync(TDataObject updatedEntity);
        /// <summary>
        /// This method, together with UpdateWithoutValidation, AddWithoutValidation and
        /// AddAllWithoutAddEventsAndWithoutValidation, gives callers paths that bypass the
        /// validated Add and Update methods.
        /// </summary>
        Task<IEntityService<TDataObject>> UpdateAsyncWithoutValidation(TDataObject updatedEntity);
        IEnumerable<TDataObject> FindDuplicates(TDataObject toCompare);
        Task RunInTransaction(Func<Task> action);
        TDataObject LoadFirstOrDefault(Expression<Func<TDataObject, bool>> criteria);
        Task UpdateEntityIDAsync(TDataObject entity, int newID);
        void UpdateWithoutValidation(TDataObject changedEntity);
        void AddWithoutValidation(TDataObject changedEntity);
        void AddAllWithoutAddEventsAndWithoutValidation(IEnumerable<TDataObject> changedEntity);
        bool ShowHiddenEntities { get; set; }
        void DumpEntitiesTable();
    }
}
