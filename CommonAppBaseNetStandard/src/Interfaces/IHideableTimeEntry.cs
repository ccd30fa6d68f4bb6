/*
 * Soft-deleteable entity that exposes its user ID, an optional department ID and a settable User
 * object.
 */
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Model;

namespace CommonAppBaseNetStandard.Interfaces
{
    public interface IHideableTimeEntry : ISoftDeleteableEntity
    {
        int UserID { get; }

        int? DepartmentID { get; }

        User User { get; set; }
    }
}
