/*
 * Outcomes of a synchronization run; Success is the default value 0.
 */
namespace CommonAppBaseNetStandard.SyncManagers
{
    public enum DomainSynchronizationResultType
    {
        Success, SuccessWithWarnings, Failed, Cancelled
    }
}
