/*
 * Turns a WebRequestException into a WebRequestExceptionSummary. It first tries to read the
 * response body as XML and takes the first "message" element and a numeric "Code #" value from it.
 * It then replaces that message with a localized text chosen by the HTTP status and, for 401/403,
 * by that code. Every summary is reported to the analytics service as fatal or non-fatal before it
 * is returned. Account settings are read only for 401/403 responses with code 5 or 1.
 */
namespace CommonAppBaseNetStandard.Helpers
{
    using CommonAppBaseNetStandard.BusinessLayer;
    using CommonAppBaseNetStandard.DataObjects;
    using CommonAppBaseNetStandard.Extensions;
    using CommonAppBaseNetStandard.MiscServices;
    using CommonAppBaseNetStandard.PortableLocalized;
    using Simple.OData.Client;
    using System;
    using System.Linq;
    using System.Net;
    using System.Text.RegularExpressions;
    using System.Xml.Linq;

    /// <summary>
    /// helper that parses exceptions of the webrequestexception type.
    /// </summary>
    public class WebRequestExceptionParser : IWebRequestExceptionParser
    {
        /// <summary>
        /// the account setting service.
        /// </summary>
        private IAccountSettingsService<AccountSetting> _accountSettingsService;

        /// <summary>
        /// the analytics service.
        /// </summary>
        private IAnalyticsService _analyticsService;

        /// <summary>
        /// Initializes a new instance of the <see cref="WebRequestExceptionParser"/> class.
        /// </summary>
        /// <param name="accountSettingsService">an account setting service.</param>
        /// <param name="analyticsService">an analytics service.</param>
        public WebRequestExceptionParser(IAccountSettingsService<AccountSetting> accountSettingsService, IAnalyticsService analyticsService)
        {
            _accountSettingsService = accountSettingsService;
            _analyticsService = analyticsService;
        }

        /// <summary>
        /// parses the given webrequest exception, analyzes what went wrong and gives hints on what to do about it.
        /// </summary>
        /// <param name="e">the web request exception that should be parsed and analyzed.</param>
        /// <returns>the summary which tells what the actual problem is.</returns>
        public WebRequestExceptionSummary Parse(WebRequestException e)
        {
            XDocument doc = null;

            // A body that is not well-formed XML is ignored, which leaves doc null, the message
            // null and the code null.
            try
            {
                doc = XDocument.Parse(e.Response);
            }
            catch (Exception)
            {
            }

            string message = null;
            string wsoDiagnosticCode = null;

            if (doc != null)
            {
                // Only LocalName is compared, so a "message" element in any XML namespace matches.
                // The first one in document order wins, and the result is null when there is none.
                message = (from descendant in doc.Descendants()
                           where descendant.Name.LocalName == "message"
                           select descendant.Value).FirstOrDefault();

                // For "Denied. Code #6", group 1 is "6". A failed match or "Code #" with no digits
                // gives an empty string, because \d* may match nothing.
                wsoDiagnosticCode = Regex.Match(message ?? string.Empty, "Code #(\\d*)", RegexOptions.Multiline).Groups[1].Value;
            }

            // A null or empty code becomes null, so the inner switch falls through to no case;
            // "10" becomes 10.
            var elvifenStatusCodeNumber = wsoDiagnosticCode.IsNothing() ? (int?)null : wsoDiagnosticCode.ToInt32();

            switch (e.Code)
            {
                case HttpStatusCode.Unauthorized:
                case HttpStatusCode.Forbidden:
                    // Codes other than 6, 10, 5 and 1, including null, keep the server's own
                    // message. For 403 that text is what ContinueSynchronization searches for
                    // "Unauthorized" and "write access attempt".
                    switch (elvifenStatusCodeNumber)
                    {
                        case 6: // multiple accounts with the same email address
                            message = PortableResources.Es_gibt_mehrere_EvroTro_Konten_mit_der_von_Ihnen_angegebenen_Emailadresse__Bitte_geben_Sie_zusaetzlich_auch_die_Subdomain_Ihres_Firmenkontos_ein_;
                            break;
                        case 10: // invalid subdomain
                            message = PortableResources.Die_von_Ihnen_eingegebene_Subdomain_ist_nicht_korrekt__Die_Subdomain_Ihres_EvroTro_Kontos_finden_Sie_in_der_E_Mail__in_der_auch_Ihre_ursprünglichen_Zugangsdaten_aufgeführt_waren_;
                            break;

                        case 5: // invalid username password combination
                        case 1: // empty password
                            // Settings are loaded on each call. The message mentions the subdomain
                            // only when the account requires one.
                            if (_accountSettingsService.Load().SubdomainRequired)
                            {
                                message = PortableResources.Invalid_username__password_or_subdomain_;
                            }
                            else
                            {
                                message = Localized.Profile.Ungültiger_Benutzername_oder_Passwort;
                            }

                            break;
                    }

                    break;
                // For 500, 400 and 503 the server message is discarded in favour of fixed text.
                // Any other status, such as 409 Conflict, keeps the parsed message unchanged.
                case HttpStatusCode.InternalServerError:
                    message = PortableResources.There_has_been_an_internal_error_on_the_server_side_when_handling_your_synchronization__Please_try_again_in_a_few_minutes__If_the_problem_persists__then_please_contact_EvroTro_support_;
                    break;
                case HttpStatusCode.BadRequest:
                    message = PortableResources.There_has_been_a_bad_request_while_handling_your_synchronization__Please_try_again_in_a_few_minutes__If_the_problem_persists__then_please_contact_EvroTro_support_;
                    break;
                case HttpStatusCode.ServiceUnavailable:
                    message = PortableResources.The_EvroTro_server_is_currently_undergoing_maintenance__Please_try_again_in_a_few_minutes_;
                    break;
            }

            var result = new WebRequestExceptionSummary()
            {
                ErrorMessage = message,
                ELVIFENErrorCode = elvifenStatusCodeNumber,
                HttpStatusCode = e.Code
            };

            // ContinueSynchronization selects the event name; for example, a 409 is tracked as
            // non-fatal. A null ELVIFEN code becomes an empty string through Nullable.ToString. A
            // null message is passed as a null dictionary value.
            _analyticsService.TrackEvent(result.ContinueSynchronization ? "NonFatalWebRequestErrorOccurred" : "FataWebRequestErrorOccurred", new System.Collections.Generic.Dictionary<string, string>()
            {
                { "HttpStatusError", result.HttpStatusCode.ToString() },
                { "HttpStatusCode", ((int)result.HttpStatusCode).ToString() },
                { "ErrorMessage", result.ErrorMessage },
                { "ELVIFENErrorCode", result.ELVIFENErrorCode.ToString() },
                { "ContinueSynchronization", result.ContinueSynchronization.ToString() },
            });

            return result;
        }
    }
}
