namespace CommonAppBaseNetStandard.Helpers
{
    /// <summary>
    /// the "Code #N" numbers in the server's error messages (WebRequestExceptionSummary.ELVIFENErrorCode)
    /// </summary>
    public enum ELVIFENErrorCode
    {
        ApiKeyUnknown = 2,
        CustomerAccountDisabled = 3,
        InvalidApiKey = 4,
        SubdomainRequired = 6
    }
}
