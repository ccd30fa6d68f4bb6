namespace CommonAppBaseNetStandard.Helpers
{
    using System.Net;

    /// <summary>
    /// encapsulates a summary of a web request exception, both for internal usage and for simplifying logic.
    /// </summary>
    public class WebRequestExceptionSummary
    {
        /// <summary>
        /// the ELVIFEN error code.
        /// </summary>
        public int? ELVIFENErrorCode { get; set; }

        /// <summary>
        /// the http status code.
        /// </summary>
        public HttpStatusCode HttpStatusCode { get; set; }

        /// <summary>
        /// the error message.
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// gets a value indicating whether the synchronization process should continue despite the webrequest exception.
        /// </summary>
        public bool ContinueSynchronization
        {
            get
            {
                // 409 Conflict always continues. 403 continues only when the message contains both
                // phrases, matched case-sensitively. The parser replaces the 403 message for codes
                // 1, 5, 6 and 10, so those never continue.
                return HttpStatusCode == HttpStatusCode.Conflict || (HttpStatusCode == HttpStatusCode.Forbidden && ErrorMessage != null && ErrorMessage.Contains("Unauthorized") && ErrorMessage.Contains("write access attempt"));
            }
        }
    }
}
