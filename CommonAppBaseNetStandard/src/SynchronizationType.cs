/*
 * Lists the kinds of synchronization, stored in records by their names.
 */
namespace CommonAppBaseNetStandard
{
    public enum SynchronizationType
    {
        Create,
        Delete
    }
}
