// Stand-in for the Consul client library (not served by NuGet): the HTTP status of a call.
using System.Net;

namespace Consul
{
    public class ConsulResult
    {
        public HttpStatusCode StatusCode { get; set; }
    }
}
