// Stand-in for Winton.Extensions.Configuration.Consul (not served by NuGet): a failed load.
using System;

namespace Winton.Extensions.Configuration.Consul
{
    public class ConsulLoadExceptionContext
    {
        public ConsulLoadExceptionContext(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; }

        public bool Ignore { get; set; }
    }
}
