using System;
using Utilities.Common.Reliable;

namespace AI.Enterprise.API.Client.Base
{
    public sealed class RetryHttpRequestSettings
    {
        public readonly RetrySettings Params;
        public readonly bool UseRetry;
        public readonly bool UseAuthorizationRefreshRetry;

        /// <summary>
        /// The default is a 10-second base delay and 10 retries. The meaning of the third argument
        /// is defined by RetrySettings.
        /// </summary>
        /// <remarks>The policies read neither isRetryOnTimeoutEnabled nor isCircuitBreakerEnabled.</remarks>
        public RetryHttpRequestSettings(RetrySettings parameters = null, bool useRetry = true, bool useAuthorizationRefreshRetry = true,
            bool isRetryOnTimeoutEnabled = false, bool isCircuitBreakerEnabled = false)
        {
            Params = parameters ?? new RetrySettings(TimeSpan.FromSeconds(10), 10, false);
            UseRetry = useRetry;
            UseAuthorizationRefreshRetry = useAuthorizationRefreshRetry;
        }
    }
}
