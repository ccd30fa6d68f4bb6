// Stand-in for Simple.OData.Client's unbound client: calls a service function as GET Name?P=literal&...
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Simple.OData.Client
{
    internal class UnboundClient<T> : IUnboundClient<T> where T : class
    {
        private readonly ODataClient _client;
        private string _function;
        private IDictionary<string, object> _parameters;

        public UnboundClient(ODataClient client)
        {
            _client = client;
        }

        public IUnboundClient<T> Function(string functionName) { _function = functionName; return this; }
        public IUnboundClient<T> Set(IDictionary<string, object> value) { _parameters = value; return this; }

        public Task<T> ExecuteAsSingleAsync()
        {
            return ExecuteAsSingleAsync(CancellationToken.None);
        }

        public async Task<T> ExecuteAsSingleAsync(CancellationToken cancellationToken)
        {
            var uri = _function;
            if (_parameters != null && _parameters.Count > 0)
                uri += "?" + string.Join("&", _parameters.Select(p => p.Key + "=" + System.Uri.EscapeDataString(ODataExpression.FormatLiteral(p.Value))));

            var payload = ODataClient.Parse(await _client.SendAsync(HttpMethod.Get, uri, null, true, cancellationToken).ConfigureAwait(false));
            if (payload is JObject obj && obj["value"] != null && obj.Properties().All(p => p.Name == "value" || p.Name.StartsWith("@odata.")))
                payload = obj["value"];
            if (typeof(T) == typeof(string))
                return payload == null || payload.Type == JTokenType.Null ? null : (T)(object)(payload is JValue value ? System.Convert.ToString(value.Value, System.Globalization.CultureInfo.InvariantCulture) : payload.ToString());
            return ODataClient.ToEntry<T>(payload);
        }
    }
}
