/*
 * Stores one settings string together with AbstractDataObject's ID and sync fields.
 */
namespace CommonAppBaseNetStandard.DataObjects
{
    public class AccountSettingsTableRow : AbstractDataObject
    {
        public string SettingsString { get; set; }
    }
}
