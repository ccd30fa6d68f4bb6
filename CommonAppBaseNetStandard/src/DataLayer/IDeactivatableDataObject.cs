/*
 * Marks data objects that carry a settable Active flag.
 */
namespace CommonAppBaseNetStandard.DataLayer
{
    public interface IDeactivatableDataObject
    {
        bool Active { get; set; }
    }
}
