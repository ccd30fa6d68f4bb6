/*
 * Exposes an event that signals database changes for one entity type.
 */
using CommonAppBaseNetStandard.Repositories.Base;
using System;

namespace CommonAppBaseNetStandard.DataLayer
{
    public interface DBChangePublisher<TEntityType>
    {
        event EventHandler<IDBChangeDescription< TEntityType >> DBChangeSignal;
    }
}
