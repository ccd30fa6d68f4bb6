/*
 * Holds the outcome of a domain synchronization: result type, upload error counts, cancel flag and
 * messages.
 */
using System.Text.RegularExpressions;

namespace CommonAppBaseNetStandard.SyncManagers
{
    public class SynchronizationResult
    {
        private string _synchronizationMessage;

        public DomainSynchronizationResultType ResultType { get; set; }

        public string SynchronizationMessage
        {
            get => _synchronizationMessage;
            // A null message is stored as an empty string, and every "Code #<digits>: " prefix is
            // removed wherever it occurs; for example, "Code #12: Timeout" becomes "Timeout".
            set => _synchronizationMessage = Regex.Replace(value ?? "", "Code #(\\d*): ", "", RegexOptions.Multiline);
        }

        public int NumNewUploadErrors { get; set; }

        public int TimeEntryUploadErrors { get; set; }

        public int TotalUploadErrors { get; set; }

        public bool SyncWasCancelled { get; set; }
        
        public string ErrorMessage { get; set; }
    }
}
