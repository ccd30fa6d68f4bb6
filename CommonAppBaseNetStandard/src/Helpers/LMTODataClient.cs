/*
 * Wraps an OData client that calls server-side unbound functions for stopwatch time entries,
 * terminal PINs, API key retrieval and validation, buffering history and change digests. The
 * constructor passes settings from CreateSettings to the base client, and those settings install
 * hooks that run on every request. The hooks read the account settings service on each call, so
 * whatever API key is stored at request time goes into the headers. Login credentials flow through
 * static fields that GetApiKey fills right before its request and that the request hook reads and
 * clears. A static counter records how many requests were sent across all instances.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using System.Web;
using CommonAppBaseNetStandard.APIEntities;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Extensions;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.Synchronization;
using Simple.OData.Client;
using AccountSetting = CommonAppBaseNetStandard.DataObjects.AccountSetting;

namespace CommonAppBaseNetStandard.Helpers
{
    /// <summary>
    /// Each public call builds a parameter dictionary, names an unbound function, and awaits a
    /// single result deserialized into the requested type.
    /// </summary>
    public class LMTODataClient : ODataClient, ILMTODataClient
    {
        #region Fields

        /// <summary>
        /// The request hook matches this name against the request URI to decide when to attach
        /// credential headers, so renaming the server function means changing only this constant.
        /// </summary>
        protected internal const string GetAPIKeyFunctionName = "GetAPIKey";
        /// <summary>
        /// Kept so ValidateApiKey can swap the stored API key temporarily. The request hook uses
        /// its own captured reference to the same service.
        /// </summary>
        private readonly IAccountSettingsService<AccountSetting> _accountSettingsService;

        /// <summary>
        /// These static fields are shared by every instance. GetApiKey fills them immediately
        /// before its request, and the request hook clears them after copying them into headers.
        /// </summary>
        private static string _subDomain;
        private static string _password;
        private static string _login;

        #endregion

        #region Constructors

        /// <summary>
        /// The settings are built before the base constructor runs, so the hooks capture the
        /// constructor arguments rather than instance fields.
        /// </summary>
        public LMTODataClient(string apiUrl, string userAgent,
            IAccountSettingsService<AccountSetting> accountSettingsService, ILogger logger) : base(
            CreateSettings(apiUrl, userAgent, accountSettingsService, logger))
        {
            _accountSettingsService = accountSettingsService;
        }

        /// <summary>
        /// The counter is static, so it totals requests from all instances. It is incremented in
        /// the request hook, and the interface property can reset it.
        /// </summary>
        public static int NumWebRequests { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Only the start-time location fields are sent here. HaltStopWatch sends the matching
        /// end-time fields.
        /// </summary>
        public async Task<IApiTimeEntry> StartStopWatch(TimeEntry timeEntry)
        {
            // Location numbers are formatted with the invariant culture, so 48.5 is sent as "48.5"
            // and not "48,5" on a device using a comma decimal separator.
            var parametersDictionary = new Dictionary<string, object>
            {
                {"UserID", timeEntry.UserID},
                {"ProjectID", timeEntry.ProjectID},
                {"TaskID", timeEntry.TaskID},
                {"Billable", timeEntry.Billable},
                {"StartTimeAccuracy", timeEntry.StartTimeAccuracy.ToString(CultureInfo.InvariantCulture)},
                {"StartTimeLatitude", timeEntry.StartTimeLatitude.ToString(CultureInfo.InvariantCulture)},
                {"StartTimeLongitude", timeEntry.StartTimeLongitude.ToString(CultureInfo.InvariantCulture)},
                {"StartTimePositionStatus", timeEntry.StartTimePositionStatus}
            };

            // Each custom field and the comment are added only when IsNothing is false for them,
            // so unset values are left out of the function call.
            if (!timeEntry.Custom1.IsNothing())
                parametersDictionary.Add("Custom1", timeEntry.Custom1);
            if (!timeEntry.Custom2.IsNothing())
                parametersDictionary.Add("Custom2", timeEntry.Custom2);
            if (!timeEntry.Custom3.IsNothing())
                parametersDictionary.Add("Custom3", timeEntry.Custom3);
            if (!timeEntry.Custom4.IsNothing())
                parametersDictionary.Add("Custom4", timeEntry.Custom4);
            if (!timeEntry.Custom5.IsNothing())
                parametersDictionary.Add("Custom5", timeEntry.Custom5);
            if (!timeEntry.Custom6.IsNothing())
                parametersDictionary.Add("Custom6", timeEntry.Custom6);
            if (!timeEntry.Custom7.IsNothing())
                parametersDictionary.Add("Custom7", timeEntry.Custom7);
            if (!timeEntry.Custom8.IsNothing())
                parametersDictionary.Add("Custom8", timeEntry.Custom8);
            if (!timeEntry.Custom9.IsNothing())
                parametersDictionary.Add("Custom9", timeEntry.Custom9);
            if (!timeEntry.Custom10.IsNothing())
                parametersDictionary.Add("Custom10", timeEntry.Custom10);
            if (!timeEntry.Custom11.IsNothing())
                parametersDictionary.Add("Custom11", timeEntry.Custom11);
            if (!timeEntry.Custom12.IsNothing())
                parametersDictionary.Add("Custom12", timeEntry.Custom12);
            if (!timeEntry.Custom13.IsNothing())
                parametersDictionary.Add("Custom13", timeEntry.Custom13);
            if (!timeEntry.Custom14.IsNothing())
                parametersDictionary.Add("Custom14", timeEntry.Custom14);
            if (!timeEntry.Custom15.IsNothing())
                parametersDictionary.Add("Custom15", timeEntry.Custom15);
            if (!timeEntry.Comment.IsNothing())
                parametersDictionary.Add("Comment", timeEntry.Comment);


            // The server's reply is returned as a single ApiTimeEntry through the interface type.
            return await Unbound<ApiTimeEntry>()
                .Function("StartStopWatch")
                .Set(parametersDictionary)
                .ExecuteAsSingleAsync();
        }

        public async Task<IApiTimeEntry> HaltStopWatch(TimeEntry updatedTimeEntry)
        {
            // The structure is the same as StartStopWatch, but it carries the end-time accuracy,
            // position and status instead of the start-time ones.
            var parametersDictionary = new Dictionary<string, object>
            {
                {"UserID", updatedTimeEntry.UserID},
                {"ProjectID", updatedTimeEntry.ProjectID},
                {"TaskID", updatedTimeEntry.TaskID},
                {"Billable", updatedTimeEntry.Billable},
                {"EndTimeAccuracy", updatedTimeEntry.EndTimeAccuracy.ToString(CultureInfo.InvariantCulture)},
                {"EndTimeLatitude", updatedTimeEntry.EndTimeLatitude.ToString(CultureInfo.InvariantCulture)},
                {"EndTimeLongitude", updatedTimeEntry.EndTimeLongitude.ToString(CultureInfo.InvariantCulture)},
                {"EndTimePositionStatus", updatedTimeEntry.EndTimePositionStatus}
            };


            if (!updatedTimeEntry.Custom1.IsNothing())
                parametersDictionary.Add("Custom1", updatedTimeEntry.Custom1);
            if (!updatedTimeEntry.Custom2.IsNothing())
                parametersDictionary.Add("Custom2", updatedTimeEntry.Custom2);
            if (!updatedTimeEntry.Custom3.IsNothing())
                parametersDictionary.Add("Custom3", updatedTimeEntry.Custom3);
            if (!updatedTimeEntry.Custom4.IsNothing())
                parametersDictionary.Add("Custom4", updatedTimeEntry.Custom4);
            if (!updatedTimeEntry.Custom5.IsNothing())
                parametersDictionary.Add("Custom5", updatedTimeEntry.Custom5);
            if (!updatedTimeEntry.Custom6.IsNothing())
                parametersDictionary.Add("Custom6", updatedTimeEntry.Custom6);
            if (!updatedTimeEntry.Custom7.IsNothing())
                parametersDictionary.Add("Custom7", updatedTimeEntry.Custom7);
            if (!updatedTimeEntry.Custom8.IsNothing())
                parametersDictionary.Add("Custom8", updatedTimeEntry.Custom8);
            if (!updatedTimeEntry.Custom9.IsNothing())
                parametersDictionary.Add("Custom9", updatedTimeEntry.Custom9);
            if (!updatedTimeEntry.Custom10.IsNothing())
                parametersDictionary.Add("Custom10", updatedTimeEntry.Custom10);
            if (!updatedTimeEntry.Custom11.IsNothing())
                parametersDictionary.Add("Custom11", updatedTimeEntry.Custom11);
            if (!updatedTimeEntry.Custom12.IsNothing())
                parametersDictionary.Add("Custom12", updatedTimeEntry.Custom12);
            if (!updatedTimeEntry.Custom13.IsNothing())
                parametersDictionary.Add("Custom13", updatedTimeEntry.Custom13);
            if (!updatedTimeEntry.Custom14.IsNothing())
                parametersDictionary.Add("Custom14", updatedTimeEntry.Custom14);
            if (!updatedTimeEntry.Custom15.IsNothing())
                parametersDictionary.Add("Custom15", updatedTimeEntry.Custom15);
            if (!updatedTimeEntry.Comment.IsNothing())
                parametersDictionary.Add("Comment", updatedTimeEntry.Comment);


            return await Unbound<ApiTimeEntry>()
                .Function("HaltStopWatch")
                .Set(parametersDictionary)
                .ExecuteAsSingleAsync();
        }

        /// <summary>
        /// A null userID is passed through unchanged as the UserID parameter.
        /// </summary>
        public async Task<IApiTimeEntry> GetRunningStopWatch(int? userID)
        {
            return await Unbound<ApiTimeEntry>()
                .Function("CurrentStopWatch")
                .Set(new Dictionary<string, object> { { "UserID", userID } })
                .ExecuteAsSingleAsync();
        }

        /// <summary>
        /// The result starts as null, so callers get null when the call throws a
        /// NullReferenceException, which is caught and discarded.
        /// </summary>
        public async Task<string> GetTerminalPIN(int userID)
        {
            string result = null;

            try
            {
                result = await Unbound<string>()
                    .Function("GetTerminalPIN")
                    .Set(new Dictionary<string, object> { { "UserID", userID } })
                    .ExecuteAsSingleAsync();
            }
            catch (NullReferenceException)
            {
            }

            return result;
        }

        /// <summary>
        /// The function's result is awaited but not used. Only failures, which surface as
        /// exceptions, reach the caller.
        /// </summary>
        public async Task SetTerminalPIN(int userID, string newPin)
        {
             await Unbound<string>()
                .Function("SetTerminalPIN")
                .Set(new Dictionary<string, object> { { "UserID", userID }, { "PIN", newPin } })
                .ExecuteAsSingleAsync();
        }

        /// <summary>
        /// The credentials are not sent as function parameters. They are parked in the static
        /// fields so the request hook can send them as headers on this one request.
        /// </summary>
        public async Task<string> GetApiKey(string login, string password, string subdomain,
            CancellationToken cancellationToken)
        {
            _login = login;
            _password = password;
            _subDomain = subdomain;

            var apiKey = await Unbound<string>()
                .Function(GetAPIKeyFunctionName)
                .ExecuteAsSingleAsync(cancellationToken);

            // Clearing here again covers the case where the request hook did not match the URI.
            _login = null;
            _password = null;
            _subDomain = null;

            return apiKey;
        }

        /// <summary>
        /// This works as a probe. If the key is rejected, the exception from GetChangesDigest
        /// reaches the caller. If it is accepted, the method simply returns.
        /// </summary>
        public async Task ValidateApiKey(string apiKey, CancellationToken cancellationToken)
        {
            // A cloned snapshot is taken so that the Update below does not also change the copy
            // that gets restored.
            var previousAccountSettings = _accountSettingsService.LoadAsClonedObject();

            // The request hook reads the API key from settings, so storing the candidate here is
            // what makes the probe request carry it.
            _accountSettingsService.Update(s => { s.ApiKey = apiKey; });

            try
            {
                await GetChangesDigest(DateTime.Now, cancellationToken);
            }
            finally
            {
                // The earlier settings are restored whether or not the probe succeeds, so a valid
                // key is not persisted either. Callers must store it themselves.
                _accountSettingsService.Save(previousAccountSettings);
            }
        }

        public async Task<int> GetHistoryDaysForBufferingLastNTimeEntries(int MaxDaysToBuffer,
            int MaxTimeEntriesToBuffer, bool ReadJustMyOwnTimeEntries, CancellationToken cancellationToken)
        {
            var queryResult = await Unbound<string>()
                .Function("GetHistoryDaysForBufferingLastNTimeEntries")
                .Set(new Dictionary<string, object>
                {
                    {"MaxDaysToBuffer", MaxDaysToBuffer},
                    {"MaxTimeEntriesToBuffer", MaxTimeEntriesToBuffer},
                    {"ReadJustMyOwnTimeEntries", ReadJustMyOwnTimeEntries}
                })
                .ExecuteAsSingleAsync(cancellationToken);

            // The server replies with a string, which is converted here with the ToInt32
            // extension.
            return queryResult.ToInt32();
        }

        public async Task<IChangesDigest> GetChangesDigest(DateTime lastSyncDateTime, CancellationToken cancellationToken)
        {
            return await Unbound<ChangesDigest>()
                .Function("GetChangesDigest")
                .Set(new Dictionary<string, object> { { "LastSynchronizationTime", lastSyncDateTime } })
                .ExecuteAsSingleAsync(cancellationToken);
        }

        #endregion


        #region ILMTODataClient implementation

        /// <summary>
        /// This explicit implementation forwards to the static counter, so setting it through the
        /// interface affects every instance.
        /// </summary>
        int ILMTODataClient.NumWebRequests
        {
            get => NumWebRequests;
            set => NumWebRequests = value;
        }

        #endregion

        #region Private methods

        private static ODataClientSettings CreateSettings(string apiUrl, string userAgent,
            IAccountSettingsService<AccountSetting> accountSettingsService, ILogger logger)
        {
            var result = new ODataClientSettings(apiUrl, null);
            // A 500-second timeout allows for slow, large responses such as change digests.
            var requestTimeout = TimeSpan.FromSeconds(500);

            result.RequestTimeout = requestTimeout;

            // If any trace argument is a string containing "password" in any letter case, only a
            // masked line is logged, so the credential-bearing request text never reaches the
            // debug log.
            result.OnTrace = (x, y) =>
            {
                if (y.Any(p => p is string && ((string) p).ToUpper().Contains("PASSWORD")))
                {
                    logger.Debug("GET Request https://***");
                    return;
                }

                logger.Debug("LMTODataClient: " + string.Format(x, y));
            };

            result.PayloadFormat = ODataPayloadFormat.Json;
            // With this setting, a not-found response does not surface as an exception.
            result.IgnoreResourceNotFoundException = true;

            // This runs before every request. It counts the request, adds the client headers, and
            // sets the API key header only when IsNothing reports a stored key.
            result.BeforeRequest = message =>
            {
                NumWebRequests++;

                message.Headers.Add("X-UserAgent", userAgent);
                message.Headers.Add("X-DeviceID", accountSettingsService.Load().SemiUniqueClientID);
                message.Headers.Add("X-CertifiedEvroTroClient", "TRUE");
                message.Headers.Add("Accept-Encoding", "gzip");

                var accountSetting = accountSettingsService.Load();
                var apiKey = accountSetting.ApiKey;

                if (!apiKey.IsNothing())
                {
                    message.Headers.Add("X-EvroTroApiKey", apiKey);
                }

                if (accountSetting.ClientIsUsingDownloadedDatabase)
                {
                    message.Headers.Add("X-ClientIsUsingDownloadedDatabase", "true");
                }

                // Only the key-retrieval request receives the login, URL-encoded password and
                // subdomain headers. For example, the password "a b&c" is sent as "a+b%26c".
                if (message.RequestUri.OriginalString.Contains(GetAPIKeyFunctionName))
                {
                    message.Headers.Add("X-ELVIFENEmail", _login);
                    message.Headers.Add("X-ELVIFENEncodedPass", HttpUtility.UrlEncode(_password));
                    message.Headers.Add("X-ELVIFENSubDomain", _subDomain);
                    // The fields are cleared as soon as the headers are added, so later requests
                    // cannot pick up the credentials.
                    _subDomain = null;
                    _password = null;
                    _login = null;
                }

                // Any method other than GET, POST or DELETE, such as PATCH or MERGE, is rewritten
                // to PUT before sending.
                if (message.Method != HttpMethod.Get && message.Method != HttpMethod.Post &&
                    message.Method != HttpMethod.Delete)
                    message.Method = HttpMethod.Put;
            };

            result.AfterResponse = responseMessage =>
            {
            };

            // Gzip and deflate decompression on the handler complement the "Accept-Encoding: gzip"
            // header, so compressed replies are decoded transparently.
            result.OnApplyClientHandler = handler =>
            {
                handler.AutomaticDecompression = DecompressionMethods.Deflate | DecompressionMethods.GZip;
            };

            return result;
        }

        #endregion
    }
}
