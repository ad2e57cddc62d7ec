/*
 * Immutable holder of the notification service address and reconnect settings. The constructor
 * validates them once, and the client reads them when it builds its SignalR connection parameters.
 */
using System;

namespace AI.Enterprise.Notifications.Client
{
    public sealed class ConnectionParams
    {
        public ConnectionParams(string serviceUri, TimeSpan? connectionRetryInterval = null, int maxRetryConnectCount = 15, bool useExponentialRetry = false)
        {
            // An empty string is rejected the same way as null, and both throw
            // ArgumentNullException.
            if (string.IsNullOrEmpty(serviceUri))
            {
                throw new ArgumentNullException(nameof(serviceUri));
            }

            ServiceUri = serviceUri;
            // A null interval defaults to 30 seconds. The retry count defaults to 15 and is not
            // range-checked here.
            ConnectionRetryInterval = connectionRetryInterval ?? TimeSpan.FromSeconds(30);
            MaxRetryConnectCount = maxRetryConnectCount;
            UseExponentialRetry = useExponentialRetry;
        }

        public readonly TimeSpan ConnectionRetryInterval;

        public readonly int MaxRetryConnectCount;

        public readonly string ServiceUri;

        public readonly bool UseExponentialRetry;
    }
}
