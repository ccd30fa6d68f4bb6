/*
 * Deletes all data with a reason text, optionally keeping the account settings.
 */
namespace CommonAppBaseNetStandard.MiscServices
{
    public interface IDataDeletionService
    {
        void DeleteAllData(bool perserveAccountSettings, string deletionReason);

    }


}
