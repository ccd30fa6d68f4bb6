/*
 * Stop watch certification statuses backed by short and numbered 0 to 5. Certified, Labored and
 * NotApplicable are aliases for 1, 3 and 4.
 */
namespace CommonAppBaseNetStandard.Enums
{
    public enum StopWatchCertificationStatus : short
    {
        LegacyTimeEntry, CertifiedStopWatchTimeEntry, NoStopWatchUsed, StartOrEndTimeAltered, UncertifiedClientUsed, SystemTimeTamperingDetected,
        Certified = CertifiedStopWatchTimeEntry, Labored = StartOrEndTimeAltered, NotApplicable = UncertifiedClientUsed
    }
}
