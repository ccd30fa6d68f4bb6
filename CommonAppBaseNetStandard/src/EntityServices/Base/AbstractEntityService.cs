/*
 * Wraps an IRepository with validation, overridable before/after hooks, hidden-entity filtering
 * and ID-change notification, as a base for per-entity services. Reads pass repository results
 * through FilterHiddenEntities, which returns them unchanged here; subclasses override it to drop
 * entities, and ShowHiddenEntities turns that off. Adds and updates validate first, unless the
 * method says otherwise, then run the matching OnBefore hook, the repository call and the OnAfter
 * hook, in that order. Synchronous variants block on the same async hooks. UpdateEntityIDAsync
 * re-adds an entity under a new ID, deletes the old row and raises an event through the shared
 * EntityIDUpdatePublisher.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.Extensions;
using CommonAppBaseNetStandard.Model;
using CommonAppBaseNetStandard.MiscServices;
using FluentValidation;

namespace CommonAppBaseNetStandard.EntityServices.Base
{
    /// <summary>
    /// Generic over a data object that carries an ID and a soft-delete flag, so filtering and ID
    /// moves can work on any entity type.
    /// </summary>
    public abstract class AbstractEntityService<TDataObject> : IEntityService<TDataObject>
        where TDataObject : class, IDataObject, ISoftDeleteableEntity
    {
        /// <summary>
        /// Subclasses use the repository directly when they need to skip the hooks and filtering of
        /// this class.
        /// </summary>
        protected readonly IRepository<TDataObject> _repository;
        /// <summary>
        /// Used by the validating add and update paths; ValidateAndThrow raises on the first
        /// invalid entity, before any hook or repository call runs.
        /// </summary>
        protected readonly FluentValidation.IValidator<TDataObject> _addEditValidator;
        protected readonly ILogger Logger;
        /// <summary>
        /// Private, so subclasses raise ID-change events only through PublishEntityIDChange.
        /// </summary>
        private readonly EntityIDUpdatePublisher _entityIDUpdatePublisher;

        protected AbstractEntityService(
            IRepository<TDataObject> repository,
            FluentValidation.IValidator<TDataObject> validator,
            ILogger _logger,
            EntityIDUpdatePublisher entityIDUpdatePublisher)
        {
            _repository = repository;
            _addEditValidator = validator;
            Logger = _logger;
            _entityIDUpdatePublisher = entityIDUpdatePublisher;
        }

        /// <summary>
        /// When set, we also return entities which are marked as "hidden".
        /// </summary>
        public bool ShowHiddenEntities { get; set; }

        public bool TransactionIsRunning
        {
            get { return _repository.TransactionIsRunning; }
        }

        /// <summary>
        /// Filtering runs on the repository's result, so the criteria cannot bring back hidden
        /// entities unless ShowHiddenEntities is set.
        /// </summary>
        public virtual IEnumerable<TDataObject> LoadAll(Expression<System.Func<TDataObject, bool>> criteria, bool recursive = false)
        {
            return FilterHiddenEntities(_repository.LoadAll(criteria, recursive));
        }

        public void DumpEntitiesTable()
        {
            _repository.DumpEntitiesTable();
        }

        /// <summary>
        ///  This function is very seldom used (mostly in testing)
        /// </summary>
        public virtual IEnumerable<TDataObject> LoadAllIncludingHiddenEntities(Expression<System.Func<TDataObject, bool>> criteria, bool recursive = false)
        {
            // Skips FilterHiddenEntities entirely, so subclasses that hide entities still return
            // them here.
            return _repository.LoadAll(criteria, recursive);
        }

        /// <summary>
        /// Warning: This method bypasses the "IDataObject" caching-filter of FetchAccessors!
        /// </summary>
        public virtual IEnumerable<TDataObject> LoadAll(string sqlStatement, params object[] args)
        {
            return FilterHiddenEntities(_repository.LoadAll(sqlStatement, args));
        }

        public virtual IEnumerable<TDataObject> LoadAll(bool recursive = false)
        {
            return FilterHiddenEntities(_repository.LoadAll(recursive));
        }

        /// <summary>
        /// A hidden entity is reported as missing: with the soft-delete subclass, an entity with
        /// Deleted set loads as null unless ShowHiddenEntities is true.
        /// </summary>
        public virtual TDataObject Load(int id, bool recursive = false)
        {
            TDataObject untypedResult = _repository.Load(id, recursive);
            //only return if it's not hidden:
            if (untypedResult != null && !ShowHiddenEntities)
            {
                // Wraps the single entity in a list so the same filter used for collections
                // decides; an empty result means the entity is hidden.
                if (!FilterHiddenEntities(new List<TDataObject> { untypedResult }).Any())
                {
                    return null;
                }
            }
            return untypedResult;
        }

        public virtual bool Exists(int id)
        {
            // LoadFirstOrDefault goes straight to the repository without filtering, so the hidden
            // check below is needed to match Load.
            var foundEntity = LoadFirstOrDefault(e => e.ID == id);
            if (foundEntity != null && !ShowHiddenEntities)
            {
                if (!FilterHiddenEntities(new List<TDataObject> { foundEntity }).Any())
                {
                    return false;
                }
            }
            return foundEntity != null;
        }

        public virtual async System.Threading.Tasks.Task<IEntityService<TDataObject>> AddAsync(IEnumerable<TDataObject> toSave)
        {
            Logger?.Trace(() => $"AbstractEntityService<{typeof(TDataObject).Name}>.Add(IEnumerable<TDataObject>):{toSave.ToJson()}");

            // Materialises the input once, so validation, both hooks and the repository all see
            // the same items and a lazy sequence is not enumerated again.
            var save = toSave as IList<TDataObject> ?? toSave.ToList();

            // Every item is validated before any hook runs, so one invalid item stops the whole
            // batch with nothing saved.
            foreach (TDataObject item in save)
            {
                _addEditValidator.ValidateAndThrow(item);
            }

            await OnBeforeEntitiesAdded(save);

            await _repository.AddAsync(save);

            await OnAfterEntitiesAdded(save);

            return this;
        }

        public virtual async System.Threading.Tasks.Task<IEntityService<TDataObject>> AddAsync(TDataObject toSave)
        {
            Logger?.Trace(() => $"AbstractEntityService<{typeof(TDataObject).Name}>.Add:{toSave.ToJson()}");

            _addEditValidator.ValidateAndThrow(toSave);
            // Each hook receives a new one-element list, so a change a hook makes to the list is
            // not seen by the repository call or by the other hook.
            await OnBeforeEntitiesAdded(new List<TDataObject> { toSave });

            await _repository.AddAsync(toSave);
            await OnAfterEntitiesAdded(new List<TDataObject> { toSave });
            return this;
        }

        public void AddWithoutValidation(TDataObject toSave)
        {
            Logger?.Trace(() => $"AbstractEntityService<{typeof(TDataObject).Name}>.AddWithoutValidation:{toSave.ToJson()}");

            // Blocks on each async step in turn; GetResult rethrows a failure without wrapping it,
            // and the remaining steps do not run.
            OnBeforeEntitiesAdded(new List<TDataObject> { toSave }).GetAwaiter().GetResult();
            _repository.AddAsyncWithoutValidation(toSave).GetAwaiter().GetResult();
            OnAfterEntitiesAdded(new List<TDataObject> { toSave }).GetAwaiter().GetResult();
        }

        public void AddAllWithoutAddEventsAndWithoutValidation(IEnumerable<TDataObject> changedEntities)
        {
            // Materialised so the count in the trace message and the repository call read the same
            // items; the add hooks are not called.
            changedEntities = changedEntities.ToList();
            Logger?.Trace(() => $"AbstractEntityService<{typeof(TDataObject).Name}>.AddAllWithoutAddEventsAndWithoutValidation called with :{changedEntities.Count()} entities.");

            _repository.AddAllWithoutValidation(changedEntities);
        }

        /// <summary>
        /// This function is mainly for testing.In most cases, you want to call CascadeDelete() to
        /// make sure that related objects are deleted too.
        /// </summary>
        public virtual IEntityService<TDataObject> Delete(int id, bool evenIfEntityExistedOnServerSide)
        {
            Logger?.Trace(() => $"AbstractEntityService<{typeof(TDataObject).Name}>.Delete:{id}");

            // Loads the entity, with related data, before it is removed, so the delete hook can
            // still read it.
            OnBeforeEntitiesDeleted(new List<TDataObject> { _repository.Load(id, true) }, evenIfEntityExistedOnServerSide).GetAwaiter().GetResult();

            _repository.Delete(id);
            return this;
        }

        /// <summary>
        /// Deletes an entity and all its depending entities.
        /// </summary>
        /// <param name="toDelete">Deletes entity with the specified ID.</param>
        /// <param name="evenIfEntityExistedOnServerSide">If true, we really delete it. If false, we just set the Deleted-flag.</param>
        /// <param name="evenIfResourceIsLocked">If false, we will not delete the entity if it's locked (e.g. assigned to the local user).
        /// Can be important when deleting a column.</param>
        public virtual void CascadeDelete(int toDelete, bool evenIfEntityExistedOnServerSide, bool evenIfResourceIsLocked)
        {
            // Here cascading is just a single delete; subclasses override it to delete dependents
            // first, and the lock flag is not read at this level.
            Delete(toDelete, evenIfEntityExistedOnServerSide);
        }

        public IEntityService<TDataObject> DeleteAll()
        {
            Logger?.Trace(() => $"AbstractEntityService<{typeof(TDataObject).Name}>.DeleteAll");

            _repository.DeleteAll();
            return this;
        }

        public IEntityService<TDataObject> DeleteAll(Expression<System.Func<TDataObject, bool>> predicate)
        {
            Logger?.Trace(() => $"AbstractEntityService<{typeof(TDataObject).Name}>.DeleteAll (with predicate)");

            _repository.DeleteAll(predicate);
            return this;
        }

        public async System.Threading.Tasks.Task<IEntityService<TDataObject>> UpdateAsync(TDataObject updatedEntity)
        {
            Logger?.Trace(() => $"AbstractEntityService<{typeof(TDataObject).Name}>.Update:{updatedEntity.ToJson()}");

            _addEditValidator.ValidateAndThrow(updatedEntity);
            // The flag passed to the hook tells it whether validation ran, false here and true in
            // UpdateAsyncWithoutValidation.
            await OnBeforeEntitiesUpdated(new List<TDataObject> { updatedEntity }, false);

            _repository.Update(updatedEntity);
            await OnAfterEntitiesUpdated(new List<TDataObject> { updatedEntity });
            return this;
        }

        public async System.Threading.Tasks.Task<IEntityService<TDataObject>> UpdateAsyncWithoutValidation(TDataObject updatedEntity)
        {
            Logger?.Trace(() => $"AbstractEntityService<{typeof(TDataObject).Name}>.Update:{updatedEntity.ToJson()}");

            await OnBeforeEntitiesUpdated(new List<TDataObject> { updatedEntity }, true);

            _repository.UpdateWithoutValidation(updatedEntity);
            await OnAfterEntitiesUpdated(new List<TDataObject> { updatedEntity });
            return this;
        }

        public void UpdateWithoutValidation(TDataObject changedEntity)
        {
            Logger?.Trace(() => $"AbstractEntityService<{typeof(TDataObject).Name}>.UpdateWithoutValidation:{changedEntity.ToJson()}");

            UpdateAsyncWithoutValidation(changedEntity).GetAwaiter().GetResult();
        }

        public IEnumerable<TDataObject> FindDuplicates(TDataObject toCompare)
        {
            return _repository.FindDuplicates(toCompare);
        }

        public async System.Threading.Tasks.Task RunInTransaction(System.Func<System.Threading.Tasks.Task> action)
        {
            await _repository.RunInTransaction(action);
        }


        public TDataObject LoadFirstOrDefault(Expression<System.Func<TDataObject, bool>> criteria)
        {
            return _repository.LoadFirstOrDefault(criteria);
        }


        /// <summary>
        /// Moves an entity by saving it again under the new ID and then removing the old row. For
        /// ID 5 to 12: ID is set to 12, the entity is added with the add hooks, row 5 is
        /// hard-deleted through the virtual Delete, and an event with OldID 5 and NewID 12 is
        /// published.
        /// </summary>
        public virtual async System.Threading.Tasks.Task UpdateEntityIDAsync(TDataObject entity, int newID)
        {
            Logger?.Trace(() => $"AbstractEntityService<{typeof(TDataObject).Name}>.UpdateEntityID: {entity.ID} to {newID}");
            int oldID = entity.ID;

            // The entity passed in is changed, so the caller's object keeps the new ID afterwards.
            entity.ID = newID;
            AddWithoutValidation(entity);
            Delete(oldID, true);
            PublishEntityIDChange(newID, oldID);
        }

        protected void PublishEntityIDChange(int newID, int oldID)
        {
            // The sender is this service, and EntityType lets subscribers tell which kind of
            // entity was moved.
            _entityIDUpdatePublisher.PublishEvent(this, new EntityIDUpdateNotificationArgs { EntityType = typeof(TDataObject), NewID = newID, OldID = oldID });
        }

        /// <summary>
        /// Default hooks do nothing; subclasses override them to act around adds, updates and
        /// deletes.
        /// </summary>
        protected virtual async System.Threading.Tasks.Task OnBeforeEntitiesAdded(IList<TDataObject> entities)
        {
        }

        protected virtual async System.Threading.Tasks.Task OnAfterEntitiesAdded(IList<TDataObject> entities)
        {
        }

        protected virtual async System.Threading.Tasks.Task OnBeforeEntitiesUpdated(IList<TDataObject> entities, bool withoutValidation)
        {
        }

        protected virtual async System.Threading.Tasks.Task OnAfterEntitiesUpdated(IList<TDataObject> entities)
        {
        }

        protected virtual async System.Threading.Tasks.Task OnBeforeEntitiesDeleted(IList<TDataObject> entities, bool evenIfEntityExistedOnServerSide)
        {
        }

        /// <summary>
        /// Generic so a subclass can filter other soft-deleteable types too; the base returns the
        /// sequence unchanged.
        /// </summary>
        protected virtual IEnumerable<TEnumeratedEntityType> FilterHiddenEntities<TEnumeratedEntityType>(IEnumerable<TEnumeratedEntityType> entities)
            where TEnumeratedEntityType : ISoftDeleteableEntity
        {
            return entities;
        }
    }
}
