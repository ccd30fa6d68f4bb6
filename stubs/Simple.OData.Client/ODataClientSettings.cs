// Stand-in for Simple.OData.Client's ODataClientSettings and ODataPayloadFormat: the settings LMTODataClient sets.
using System;
using System.Net;
using System.Net.Http;

namespace Simple.OData.Client
{
    public enum ODataPayloadFormat
    {
        Unspecified,
        Atom,
        Json
    }

    public class ODataClientSettings
    {
        public ODataClientSettings(string baseUri, ICredentials credentials = null)
        {
            BaseUri = new Uri(baseUri.EndsWith("/") ? baseUri : baseUri + "/");
            Credentials = credentials;
        }

        public Uri BaseUri { get; }
        public ICredentials Credentials { get; }
        public TimeSpan RequestTimeout { get; set; }
        public Action<string, object[]> OnTrace { get; set; }
        public ODataPayloadFormat PayloadFormat { get; set; }
        public bool IgnoreResourceNotFoundException { get; set; }
        public Action<HttpRequestMessage> BeforeRequest { get; set; }
        public Action<HttpResponseMessage> AfterResponse { get; set; }
        public Action<HttpClientHandler> OnApplyClientHandler { get; set; }
    }
}
