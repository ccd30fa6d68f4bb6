/*
 * Sends analytics events and error reports to App Center, adding account data loaded from the
 * account settings service. The constructor registers a Crashes.GetErrorAttachments callback so
 * crash reports carry the same standard fields as JSON text. TrackEvent and TrackError both merge
 * the caller's properties with AddStandardParameters. TrackError first drops cancellations and a
 * list of network and login messages, adds context for performance, constraint and conflict
 * errors, then shortens long values before calling Crashes.TrackError.
 */
namespace CommonAppBaseNetStandard.Services
{
    using System.Collections.Generic;
    using System.Linq;

    using CommonAppBaseNetStandard.BusinessLayer;
    using CommonAppBaseNetStandard.DataObjects;
    using CommonAppBaseNetStandard.Extensions;
    using CommonAppBaseNetStandard.MiscServices;
    using CommonAppBaseNetStandard.SQLiteExtensions;
    using CommonAppBaseNetStandard.UI;

    using Microsoft.AppCenter;
    using Microsoft.AppCenter.Analytics;
    using Microsoft.AppCenter.Crashes;

    using Newtonsoft.Json;

    using PCLStorage;

    using SQLite;

    public class MSAppCenterAnalyticsService : AnalyticsService
    {
        private readonly IAccountSettingsService<AccountSetting> _accountSettingsService;
        private readonly IClientSpecificParameters _clientSpecificParameters;

        public MSAppCenterAnalyticsService(IAccountSettingsService<AccountSetting> accountSettingsService, IClientSpecificParameters clientSpecificParameters, ILogger _logger)
        {
            _accountSettingsService = accountSettingsService;
            _clientSpecificParameters = clientSpecificParameters;

            // App Center calls this while it builds a crash report. Any failure while loading
            // settings is caught, so the report still gets a log.txt attachment, holding the
            // exception text instead of the JSON.
            Crashes.GetErrorAttachments = (ErrorReport report) =>
                {
                    var resultText = string.Empty;
                    try
                    {
                        IDictionary<string, string> properties = new Dictionary<string, string>();
                        var accountSetting = _accountSettingsService.Load();
                        AddStandardParameters(properties, accountSetting);
                        resultText = properties.ToJson();
                    }
                    catch (System.Exception ex)
                    {
                        resultText = $"{ex} Exception occurred while collecting additional info: {ex.GetInnermostException().Message}";
                    }

                    return new[] { ErrorAttachmentLog.AttachmentWithText(resultText, "log.txt") };
                };
        }

        private void SetUserId()
        {
        }

        public override void TrackEvent(string eventName, IDictionary<string, string> properties = null)
        {
            var accountSetting = _accountSettingsService.Load();

            // Null is allowed; a dictionary the caller passes is changed in place, so the caller
            // sees the added keys afterwards.
            properties = properties ?? new Dictionary<string, string>();

            AddStandardParameters(properties, accountSetting);

            Analytics.TrackEvent(eventName, properties);
        }

        public override void TrackError(System.Exception exception, IDictionary<string, string> properties = null)
        {
            // Cancellations, and errors whose innermost message contains one of these fragments
            // (network failures, a German invalid-API-key message, failed synchronization), are
            // not reported at all.
            if (exception is System.Threading.Tasks.TaskCanceledException
                || exception is System.OperationCanceledException
                || exception.GetInnermostException().Message.Contains("Synchronization failed")
                || exception.GetInnermostException().Message.Contains("Ungültiger API-Schlüssel. Bitte geben Sie Login und Passwort erneut ein.")
                || exception.GetInnermostException().Message.Contains("Connection refused")
                || exception.GetInnermostException().Message.Contains("Forbidden")
                || exception.GetInnermostException().Message.Contains("NameResolutionFailure")
                || exception.GetInnermostException().Message.Contains("Network is unreachable")
                || exception.GetInnermostException().Message.Contains("Connection timed out")
                || exception.GetInnermostException().Message.Contains("No route to host")
                || exception.GetInnermostException().Message.Contains("Connection reset by peer")
                || exception.GetInnermostException().Message.Contains("Synchronization failed")
                || exception.GetInnermostException().Message.Contains("Network subsystem is down"))
            {
                return;
            }

            var accountSetting = _accountSettingsService.Load();

            properties = properties ?? new Dictionary<string, string>();

            // The time lost is sent under the key _TimeLost.
            if (exception is Exceptions.PoorPerformanceException)
            {
                properties.Add("_TimeLost", ((Exceptions.PoorPerformanceException)exception).TimeLost.ToString());
            }

            // Exact match, not Contains. For this message the newest logged command that is not a
            // rollback is attached, so a rollback issued after the error does not hide the command
            // before it. If no such command exists, the value is null.
            if (exception.GetInnermostException().Message == "Constraint")
            {
                var lastQuery = LMTDB.LastCommandsLog.ToList().LastOrDefault(i => !i.ToLower().Contains("rollback"));
                properties.Add("last query", lastQuery);
            }

            // Adds the time since the last client-side synchronization, measured against
            // DateTimeProvider.Now.
            if (exception.GetInnermostException().Message.Contains("Conflict"))
            {
                properties.Add("TimeSinceLastSync", (Helpers.DateTimeProvider.Now - accountSetting.LastClientSideSynchronizationTime).ToShortString());
            }

            // Standard fields are added before trimming, so their values are shortened as well.
            AddStandardParameters(properties, accountSetting);

            TrimPropertyValues(properties);

            Crashes.TrackError(exception, properties);
        }

        private static void TrimPropertyValues(IDictionary<string, string> properties)
        {
            // ToList takes a snapshot because the loop removes and re-adds keys, which would break
            // an enumerator over the live dictionary. A 200-character value becomes its first 124
            // characters. Null values, and values of 124 characters or fewer, are left unchanged.
            foreach (KeyValuePair<string, string> property in properties.ToList())
            {
                int maxLength = 124; // need to account for some 127 chars limit of Visual Studio App Center backend
                if (property.Value != null && property.Value.Length > maxLength)
                {
                    properties.Remove(property.Key);
                    properties.Add(property.Key, property.Value.Substring(0, maxLength));
                }
            }
        }

        /// <summary>
        /// Also sets the App Center user id. Exceptions are swallowed: if the caller already
        /// supplied UserID, Add throws and the keys after it are skipped, but tracking goes on. A
        /// null LastFullSyncWithoutAnyErrorsServerTime gives a null value.
        /// </summary>
        private void AddStandardParameters(IDictionary<string, string> properties, AccountSetting accountSetting)
        {
            try
            {
                AppCenter.SetUserId($"{accountSetting.UserID}");

                properties.Add("UserID", $"{accountSetting.UserID}");
                properties.Add("TimeEntriesCreated", $"{accountSetting.TimeEntriesCreated}");
                properties.Add("LastFullSyncWithoutAnyErrors", accountSetting.LastFullSyncWithoutAnyErrorsServerTime?.ToString());
            }
            catch (System.Exception)
            {
            }
        }
    }
}
