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

        /// <summary>
        /// useResultCompression asks for compressed answers and unpacks them. The transport reads
        /// none of useRequestCompression, hasBearerAuth and isRetryOnTimeoutEnabled: bodies go out
        /// plain, the authorization provider sets the headers and the retry policies decide.
        /// </summary>
        public HttpClientSettings(bool useResultCompression = default, bool useRequestCompression = default, ProxySettings proxySettings = null, TimeSpan? timeout = null,
            bool useInfinityTimeout = default, bool hasBearerAuth = default, bool isRetryOnTimeoutEnabled = default)
        {
            UseDecompression = useResultCompression;
            UseInfinityTimeout = useInfinityTimeout;
            ProxySettings = proxySettings;
            Timeout = timeout;
        }
    }
}
