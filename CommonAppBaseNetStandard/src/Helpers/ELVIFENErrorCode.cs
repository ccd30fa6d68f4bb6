namespace CommonAppBaseNetStandard.Helpers
{
    /// <summary>
    /// the "Code #N" numbers in the server's error messages (WebRequestExceptionSummary.ELVIFENErrorCode; the same numbers as the server stand-in)
    /// </summary>
    public enum ELVIFENErrorCode
    {
        /// <summary>
        /// The values must stay equal to the server's numbers; unlisted codes are skipped.
        /// </summary>
        ApiKeyUnknown = 2,
        InvalidApiKey = 3,
        CustomerAccountDisabled = 4,
        SubdomainRequired = 6
    }
}
