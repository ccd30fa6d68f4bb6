namespace CommonAppBaseNetStandard.UI
{
    /// <summary>
    /// what the app head tells the shared code about the app and the device it runs on
    /// </summary>
    public interface IClientSpecificParameters
    {
        /// <summary>
        /// The validator compares this with PortableResources.Terminal to skip the cached-days
        /// start time rule.
        /// </summary>
        string AppKind { get; }
        OsKinds OSKind { get; }
        string AppID { get; }
        string UserAgent { get; }
        string DeviceType { get; }
        DeviceOrientations Orientation { get; }
        string WebServerUrl { get; }
        string ApiUrl { get; }
        string DataPath { get; }
        bool IsMultiUserApp { get; }
        string BetaTestSurveyUrl { get; }
        /// <summary>
        /// When this is true and the app is not a single-user app, user sync downloads each user's
        /// terminal PIN.
        /// </summary>
        bool DownloadUserTerminalPINs { get; }
        bool OnlySupportOfflineStopWatch { get; }
        bool AsynchronousStopwatchesAllowed { get; }
        bool CertifiedEvroTroClient { get; }
        bool TimeEntriesAreDownloaded { get; }
    }
}
