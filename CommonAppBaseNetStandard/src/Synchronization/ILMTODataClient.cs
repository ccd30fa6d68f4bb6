/*
 * OData client extended with the server's own calls. These cover starting, halting and querying
 * the stop watch, reading and setting a terminal PIN, getting and validating an API key, sizing
 * the time entry buffer, and the changes digest.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CommonAppBaseNetStandard.DataObjects;
using Simple.OData.Client;
using Task = System.Threading.Tasks.Task;

namespace CommonAppBaseNetStandard.Synchronization
{
    /// <summary>
    /// the OData client for the EvroTro API with the server's functions
    /// </summary>
    public interface ILMTODataClient : IODataClient
    {
        /// <summary>
        /// The count of web requests is settable, so callers can reset it.
        /// </summary>
        int NumWebRequests { get; set; }
        Task<IApiTimeEntry> StartStopWatch(TimeEntry timeEntry);
        Task<IApiTimeEntry> HaltStopWatch(TimeEntry updatedTimeEntry);
        Task<IApiTimeEntry> GetRunningStopWatch(int? userID);
        Task<string> GetTerminalPIN(int userID);
        Task SetTerminalPIN(int userID, string newPin);
        /// <summary>
        /// Only the API key, buffering and digest calls accept a cancellation token.
        /// </summary>
        Task<string> GetApiKey(string login, string password, string subdomain, CancellationToken cancellationToken);
        Task ValidateApiKey(string apiKey, CancellationToken cancellationToken);
        Task<int> GetHistoryDaysForBufferingLastNTimeEntries(int MaxDaysToBuffer, int MaxTimeEntriesToBuffer, bool ReadJustMyOwnTimeEntries, CancellationToken cancellationToken);
        Task<IChangesDigest> GetChangesDigest(DateTime lastSyncDateTime, CancellationToken cancellationToken);
    }
}
