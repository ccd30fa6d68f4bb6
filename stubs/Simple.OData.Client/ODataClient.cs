// Stand-in for Simple.OData.Client's ODataClient: an OData V4 client over HttpClient with JSON (Newtonsoft) payloads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace Simple.OData.Client
{
    public class ODataClient : IODataClient
    {
        private readonly ODataClientSettings _settings;
        private readonly HttpClient _httpClient;
        private static readonly JsonSerializer Serializer = JsonSerializer.Create(new JsonSerializerSettings
        {
            DateTimeZoneHandling = DateTimeZoneHandling.Local,
            ContractResolver = new NotMappedContractResolver()
        });

        /// <summary>
        /// No $metadata document is ever read, so requests are built only from the names and types
        /// the caller gives; Simple.OData.Client loads the service's metadata before its first
        /// request and resolves names against it.
        /// </summary>
        public ODataClient(ODataClientSettings settings)
        {
            _settings = settings;
            var handler = new HttpClientHandler();
            settings.OnApplyClientHandler?.Invoke(handler);
            _httpClient = new HttpClient(handler);
            if (settings.RequestTimeout > TimeSpan.Zero)
                _httpClient.Timeout = settings.RequestTimeout;
        }

        public IBoundClient<IDictionary<string, object>> For(string collectionName)
        {
            return new BoundClient<IDictionary<string, object>>(this, collectionName);
        }

        public IBoundClient<T> For<T>(string collectionName = null) where T : class
        {
            return new BoundClient<T>(this, collectionName ?? Pluralize(typeof(T).Name));
        }

        public IUnboundClient<T> Unbound<T>() where T : class
        {
            return new UnboundClient<T>(this);
        }

        private static string Pluralize(string name)
        {
            if (name.EndsWith("y") && name.Length > 1 && "aeiou".IndexOf(name[name.Length - 2]) < 0)
                return name.Substring(0, name.Length - 1) + "ies";
            if (name.EndsWith("s") || name.EndsWith("x") || name.EndsWith("ch") || name.EndsWith("sh"))
                return name + "es";
            return name + "s";
        }

        // Sends one request; returns the body text (null for an ignored 404), throws WebRequestException for other failures.
        internal async Task<string> SendAsync(HttpMethod method, string relativeUri, object body, bool ignoreNotFound,
            CancellationToken cancellationToken)
        {
            var request = new HttpRequestMessage(method, new Uri(_settings.BaseUri, relativeUri));
            request.Headers.Accept.ParseAdd("application/json");
            if (body != null)
            {
                request.Content = new StringContent(Serialize(body), Encoding.UTF8, "application/json");
                request.Headers.Add("Prefer", "return=representation");
            }

            _settings.BeforeRequest?.Invoke(request);
            _settings.OnTrace?.Invoke("{0} request: {1}", new object[] { request.Method, request.RequestUri.AbsoluteUri });

            using (var response = await _httpClient.SendAsync(request, cancellationToken).ConfigureAwait(false))
            {
                _settings.AfterResponse?.Invoke(response);
                _settings.OnTrace?.Invoke("Request completed: {0}", new object[] { response.StatusCode });

                var text = response.Content == null ? "" : await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (response.IsSuccessStatusCode)
                    return text;
                if (response.StatusCode == HttpStatusCode.NotFound && ignoreNotFound && _settings.IgnoreResourceNotFoundException)
                    return null;
                throw new WebRequestException(response.ReasonPhrase, response.StatusCode, text, request.RequestUri);
            }
        }

        internal static string Serialize(object value)
        {
            var writer = new StringWriter();
            Serializer.Serialize(writer, value);
            return writer.ToString();
        }

        internal static JToken Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return null;
            var reader = new JsonTextReader(new StringReader(text))
            {
                DateParseHandling = DateParseHandling.DateTime,
                DateTimeZoneHandling = DateTimeZoneHandling.Local
            };
            return JToken.ReadFrom(reader);
        }

        // An entry of the payload as T: a dictionary of plain values, or the object; OData annotations dropped.
        internal static T ToEntry<T>(JToken token)
        {
            if (token == null || token.Type == JTokenType.Null)
                return default(T);
            if (token is JObject obj)
            {
                foreach (var annotation in obj.Properties().Where(p => p.Name.StartsWith("@odata.")).ToList())
                    annotation.Remove();
                if (typeof(T).IsAssignableFrom(typeof(Dictionary<string, object>)))
                    return (T)(object)ToDictionary(obj);
            }
            return token.ToObject<T>(Serializer);
        }

        private static Dictionary<string, object> ToDictionary(JObject obj)
        {
            return obj.Properties().ToDictionary(p => p.Name, p => ToValue(p.Value));
        }

        private static object ToValue(JToken token)
        {
            switch (token)
            {
                case JObject obj:
                    return ToDictionary(obj);
                case JArray array:
                    return array.Select(ToValue).ToList();
                default:
                    return ((JValue)token).Value;
            }
        }

        // Properties marked with an attribute named NotMappedAttribute are left out of the payload.
        private class NotMappedContractResolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(System.Reflection.MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                if (member.GetCustomAttributes(true).Any(a => a.GetType().Name == "NotMappedAttribute"))
                    property.Ignored = true;
                return property;
            }
        }
    }
}
