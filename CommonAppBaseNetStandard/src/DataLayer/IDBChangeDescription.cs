/*
 * Describes one database change as a change type (insert, update, delete or rollback) plus the
 * affected entity.
 */
namespace CommonAppBaseNetStandard.DataLayer
{
    public enum DBChangeType
    {
        Insert, Update, Delete, Rollback
    }

    public interface IDBChangeDescription<TEntityType>
    {
        DBChangeType DBChangeType { get; }

        TEntityType ChangedEntity { get; }
    }
}
