using System;
using Messages.DataContracts.GlobalSettings;

namespace AI.Enterprise.API.Client.Base
{
    /// <summary>
    /// An immutable value type, so default(HttpClientSettings) is a valid all-off configuration. A
    /// null Timeout is passed to the helper as is.
    /// </summary>
    public readonly struct HttpClientSettings
    {
        public readonly bool UseDecompression;
        public readonly bool UseInfinityTimeout;
        public readonly ProxySettings ProxySettings;
        public readonly TimeSpan? Timeout;

        public HttpClientSettings(bool useDecompression = default, bool useInfinityTimeout = default, ProxySettings proxySettings = null, TimeSpan? timeout = null)
        {
            UseDecompression = useDecompression;
            UseInfinityTimeout = useInfinityTimeout;
            ProxySettings = proxySettings;
            Timeout = timeout;
        }
    }
}
