/*
 * Accessor roles with spaced values 10, 15 and 20, ordered from member to admin.
 */
namespace CommonAppBaseNetStandard.DataObjects
{
    public enum AccessorRoles
    {
        CompanyMember = 10, ExtendedUser = 15, CompanyAdmin = 20
    }
}
