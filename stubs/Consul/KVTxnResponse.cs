// Stand-in for the Consul client library (not served by NuGet): the answer to a transaction.
using System.Collections.Generic;

namespace Consul
{
    public class KVTxnResponse
    {
        public List<TxnError> Errors { get; set; }

        public bool Success => Errors == null || Errors.Count == 0;
    }
}
