/*
 * Hides soft-deleted entities from every filtered read of the base service by dropping those whose
 * Deleted flag is set, unless ShowHiddenEntities is true.
 */
using System.Collections.Generic;
using System.Linq;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.Model;
using CommonAppBaseNetStandard.MiscServices;
using FluentValidation;

namespace CommonAppBaseNetStandard.EntityServices.Base
{
    public abstract class AbstractSoftDeletableEntityService<TEntityType> : AbstractEntityService<TEntityType>, ISoftDeleteableEntityService<TEntityType>
        where TEntityType : class, IDataObject, ISoftDeleteableEntity
    {
        /// <summary>
        /// Differently spelled alias that reads and writes the base ShowHiddenEntities, so both
        /// names control the same flag.
        /// </summary>
        public bool ShowHiddenEntites
        {
            get { return ShowHiddenEntities; }
            set { ShowHiddenEntities = value; }
        }

        public AbstractSoftDeletableEntityService(IRepository<TEntityType> repository, FluentValidation.IValidator<TEntityType> validator, ILogger logger, EntityIDUpdatePublisher entityIDUpdatePublisher) : base(repository, validator, logger, entityIDUpdatePublisher)
        {
        }

        protected override IEnumerable<TEnumeratedEntityType> FilterHiddenEntities<TEnumeratedEntityType>(IEnumerable<TEnumeratedEntityType> entities)
        {
            // Applies any filtering from the base first, then removes deleted entities.
            entities = base.FilterHiddenEntities(entities);
            if (!ShowHiddenEntities)
            {
                // Where is lazy: the flag is checked now, but each entity's Deleted value is read
                // only when the result is enumerated.
                entities = entities.Where(e => !e.Deleted);
            }
            return entities;
        }

    }
}
