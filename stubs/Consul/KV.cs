// Stand-in for the Consul client library (not served by NuGet): the key-value endpoint, over
// Consul's HTTP API (/v1/kv for reads, /v1/txn for transactions; values travel base64-encoded).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Consul
{
    public class KV
    {
        private readonly HttpClient _http;

        internal KV(HttpClient http)
        {
            _http = http;
        }

        /// <summary>
        /// A missing key gives status NotFound and no pair.
        /// </summary>
        public async Task<QueryResult<KVPair>> Get(string key, CancellationToken cancellationToken = default)
        {
            var result = await QueryAsync(key, false, 0, TimeSpan.Zero, cancellationToken);
            return new QueryResult<KVPair> { StatusCode = result.StatusCode, LastIndex = result.LastIndex, Response = result.Response?.FirstOrDefault() };
        }

        /// <summary>
        /// Every key that starts with the prefix. With a wait index the call is a blocking query:
        /// Consul answers when the keys change after that index, or after the wait time.
        /// </summary>
        public Task<QueryResult<KVPair[]>> List(string prefix, ulong waitIndex = 0, TimeSpan wait = default, CancellationToken cancellationToken = default) =>
            QueryAsync(prefix, true, waitIndex, wait, cancellationToken);

        private async Task<QueryResult<KVPair[]>> QueryAsync(string key, bool recurse, ulong waitIndex, TimeSpan wait, CancellationToken cancellationToken)
        {
            var query = new List<string>();
            if (recurse) query.Add("recurse=true");
            if (waitIndex > 0) query.Add($"index={waitIndex}");
            if (wait > TimeSpan.Zero) query.Add($"wait={(int)wait.TotalSeconds}s");
            var uri = "v1/kv/" + Uri.EscapeDataString(key).Replace("%2F", "/") + (query.Count > 0 ? "?" + string.Join("&", query) : "");

            using var response = await _http.GetAsync(uri, cancellationToken);
            var result = new QueryResult<KVPair[]> { StatusCode = response.StatusCode };
            if (response.Headers.TryGetValues("X-Consul-Index", out var index))
            {
                result.LastIndex = ulong.Parse(index.First());
            }
            if (response.StatusCode == HttpStatusCode.NotFound)
            {
                return result;
            }
            response.EnsureSuccessStatusCode();
            result.Response = JsonConvert.DeserializeObject<KVPair[]>(await response.Content.ReadAsStringAsync(cancellationToken));
            return result;
        }

        /// <summary>
        /// Runs the operations as one transaction: Consul applies all of them or none. A refused
        /// transaction comes back with Success false and Consul's errors.
        /// </summary>
        public async Task<WriteResult<KVTxnResponse>> Txn(List<KVTxnOp> operations, CancellationToken cancellationToken = default)
        {
            var body = operations.Select(x => new { KV = new { x.Verb, x.Key, x.Value } });
            using var content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            using var response = await _http.PutAsync("v1/txn", content, cancellationToken);
            if (response.StatusCode != HttpStatusCode.Conflict)
            {
                response.EnsureSuccessStatusCode();
            }
            return new WriteResult<KVTxnResponse>
            {
                StatusCode = response.StatusCode,
                Response = JsonConvert.DeserializeObject<KVTxnResponse>(await response.Content.ReadAsStringAsync(cancellationToken))
            };
        }
    }
}
