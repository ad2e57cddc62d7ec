// Stand-in for the Consul client library (not served by NuGet): a write's answer.
namespace Consul
{
    public class WriteResult<T> : ConsulResult
    {
        public T Response { get; set; }
    }
}
