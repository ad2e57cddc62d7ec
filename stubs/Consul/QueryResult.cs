// Stand-in for the Consul client library (not served by NuGet): a read's answer and the index
// (X-Consul-Index) that a blocking query waits on.
namespace Consul
{
    public class QueryResult<T> : ConsulResult
    {
        public ulong LastIndex { get; set; }

        public T Response { get; set; }
    }
}
