namespace CommonAppBaseNetStandard.Synchronization.DataConverters
{
    /// <summary>
    /// certification state of a stop watch time entry as the validator sees it
    /// (numbers continue Enums.StopWatchCertificationStatus)
    /// </summary>
    public enum StopwatchCertificationStatus
    {
        /// <summary>
        /// Fixed at 6 so it never collides with the values of Enums.StopWatchCertificationStatus.
        /// </summary>
        CertificationPeriodExceeded = 6
    }
}
