/*
 * Tells whether a data operation adds a new entity or updates an existing one.
 */
namespace CommonAppBaseNetStandard.DataLayer
{
    public enum DataOperationMode
    {
        Add, Update
    }
}
