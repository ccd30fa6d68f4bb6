/*
 * Carries entity ID changes from services to any subscribers through one event.
 */
using System;

namespace CommonAppBaseNetStandard.EntityServices.Base
{
    /// <summary>
    /// A struct, so each handler gets its own copy of the IDs and type.
    /// </summary>
    public struct EntityIDUpdateNotificationArgs
    {
        public int NewID { get; set; }

        public int OldID { get; set; }

        public Type EntityType { get; set; }
    }

    public class EntityIDUpdatePublisher
    {
        public event EventHandler<EntityIDUpdateNotificationArgs> IDChangedEvent;

        internal void PublishEvent(object abstractEntityService, EntityIDUpdateNotificationArgs entityIDUpdateNotificationArgs)
        {
            // With no subscribers the event is null and nothing happens.
            IDChangedEvent?.Invoke(abstractEntityService, entityIDUpdateNotificationArgs);
        }
    }
}
