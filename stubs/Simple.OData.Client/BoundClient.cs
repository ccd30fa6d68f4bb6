// Stand-in for Simple.OData.Client's fluent client of an entity set: builds the OData V4 URL and runs the request.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Simple.OData.Client
{
    internal class BoundClient<T> : IBoundClient<T> where T : class
    {
        private readonly ODataClient _client;
        private readonly string _collection;
        private ODataExpression _filter;
        private long? _skip;
        private long? _top;
        private string[] _select;
        private string[] _orderByDescending;
        private bool _count;
        private object[] _key;
        private object _value;

        public BoundClient(ODataClient client, string collection)
        {
            _client = client;
            _collection = collection;
        }

        /// <summary>
        /// In this stub, each Filter call replaces the filter set before it, so only the last one
        /// reaches $filter; Simple.OData.Client itself joins successive filters with and.
        /// </summary>
        public IBoundClient<T> Filter(ODataExpression expression) { _filter = expression; return this; }
        public IBoundClient<T> Filter(Expression<Func<T, bool>> expression) { _filter = new ODataExpression(expression); return this; }
        public IBoundClient<T> Skip(long count) { _skip = count; return this; }
        public IBoundClient<T> Top(long count) { _top = count; return this; }
        public IBoundClient<T> Select(params string[] columns) { _select = columns; return this; }
        public IBoundClient<T> OrderByDescending(params string[] columns) { _orderByDescending = columns; return this; }
        public IBoundClient<T> Count() { _count = true; return this; }
        public IBoundClient<T> Key(params object[] entryKey) { _key = entryKey; return this; }
        public IBoundClient<T> Set(object value) { _value = value; return this; }

        public async Task<IEnumerable<T>> FindEntriesAsync(CancellationToken cancellationToken)
        {
            var text = await _client.SendAsync(HttpMethod.Get, BuildUri(), null, true, cancellationToken).ConfigureAwait(false);
            var payload = ODataClient.Parse(text);
            if (payload == null)
                return new List<T>();
            var rows = payload is JObject obj && obj["value"] is JArray array ? (JToken)array : payload;
            return rows is JArray list ? list.Select(ODataClient.ToEntry<T>).ToList() : new List<T> { ODataClient.ToEntry<T>(rows) };
        }

        public async Task<T> FindEntryAsync(CancellationToken cancellationToken)
        {
            if (_key == null)
                return (await FindEntriesAsync(cancellationToken).ConfigureAwait(false)).FirstOrDefault();
            var text = await _client.SendAsync(HttpMethod.Get, BuildUri(), null, true, cancellationToken).ConfigureAwait(false);
            return ODataClient.ToEntry<T>(ODataClient.Parse(text));
        }

        public async Task<U> FindScalarAsync<U>(CancellationToken cancellationToken)
        {
            var text = await _client.SendAsync(HttpMethod.Get, BuildUri(), null, true, cancellationToken).ConfigureAwait(false);
            if (string.IsNullOrWhiteSpace(text))
                return default(U);
            var token = _count ? new JValue(text.Trim()) : ODataClient.Parse(text);
            if (token is JObject obj && obj["value"] != null)
                token = obj["value"];
            return (U)Convert.ChangeType(((JValue)token).Value, typeof(U), CultureInfo.InvariantCulture);
        }

        public async Task<T> InsertEntryAsync(CancellationToken cancellationToken)
        {
            var text = await _client.SendAsync(HttpMethod.Post, BuildUri(), _value, true, cancellationToken).ConfigureAwait(false);
            if (text == null)
                return null;
            if (text.Trim().Length > 0)
                return ODataClient.ToEntry<T>(ODataClient.Parse(text));
            _key = new[] { JObject.Parse(ODataClient.Serialize(_value))["ID"]?.ToObject<object>() };
            return await FindEntryAsync(cancellationToken).ConfigureAwait(false);
        }

        public async Task<T> UpdateEntryAsync(CancellationToken cancellationToken)
        {
            var text = await _client.SendAsync(new HttpMethod("PATCH"), BuildUri(), _value, true, cancellationToken).ConfigureAwait(false);
            if (text == null)
                return null;
            if (text.Trim().Length > 0)
                return ODataClient.ToEntry<T>(ODataClient.Parse(text));
            try
            {
                return await FindEntryAsync(cancellationToken).ConfigureAwait(false);
            }
            catch (WebRequestException)
            {
                return null;
            }
        }

        public async Task DeleteEntryAsync(CancellationToken cancellationToken)
        {
            await _client.SendAsync(HttpMethod.Delete, BuildUri(), null, false, cancellationToken).ConfigureAwait(false);
        }

        private string BuildUri()
        {
            var uri = new StringBuilder(_collection);
            if (_key != null)
                uri.Append('(').Append(string.Join(",", _key.Select(ODataExpression.FormatLiteral))).Append(')');
            if (_count)
                uri.Append("/$count");

            var options = new List<string>();
            if (_filter != null)
                options.Add("$filter=" + Uri.EscapeDataString(_filter.Format()));
            if (_orderByDescending != null)
                options.Add("$orderby=" + Uri.EscapeDataString(string.Join(",", _orderByDescending.Select(c => c + " desc"))));
            if (_skip != null)
                options.Add("$skip=" + _skip.Value.ToString(CultureInfo.InvariantCulture));
            if (_top != null)
                options.Add("$top=" + _top.Value.ToString(CultureInfo.InvariantCulture));
            if (_select != null)
                options.Add("$select=" + Uri.EscapeDataString(string.Join(",", _select)));
            if (options.Count > 0)
                uri.Append('?').Append(string.Join("&", options));
            return uri.ToString();
        }
    }
}
