using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace SignalR.Client
{
    /// <summary>
    /// What SignalRClient needs to reach one hub: its full URI, the client id it presents, the
    /// connect retries, the hub protocol and the handlers it calls back.
    /// </summary>
    public sealed class SignalRConnectParams
    {
        public SignalRConnectParams(string serviceUri,
            string clientId,
            TimeSpan connectionRetryInterval,
            bool useJsonFormatter,
            int maxRetryConnectCount,
            Action<SignalRClient> afterSuccessConnectHandler,
            Func<SignalRClient, Task> unauthorizedAccessHandler,
            Func<Exception, Task> errorHandler,
            EventHandler<Exception> disconnectedHandler,
            Func<HttpMessageHandler, HttpMessageHandler> httpMessageHandlerFactory,
            bool useExponentialRetry)
        {
            ServiceUri = serviceUri;
            ClientId = clientId;
            ConnectionRetryInterval = connectionRetryInterval;
            UseJsonFormatter = useJsonFormatter;
            MaxRetryConnectCount = maxRetryConnectCount;
            AfterSuccessConnectHandler = afterSuccessConnectHandler;
            UnauthorizedAccessHandler = unauthorizedAccessHandler;
            ErrorHandler = errorHandler;
            DisconnectedHandler = disconnectedHandler;
            HttpMessageHandlerFactory = httpMessageHandlerFactory;
            UseExponentialRetry = useExponentialRetry;
        }

        public string ServiceUri { get; }

        public string ClientId { get; }

        public TimeSpan ConnectionRetryInterval { get; }

        /// <summary>
        /// True: the JSON hub protocol (Newtonsoft.Json, which honours the messages' JsonConstructor
        /// attributes); false: MessagePack.
        /// </summary>
        public bool UseJsonFormatter { get; }

        public int MaxRetryConnectCount { get; }

        public Action<SignalRClient> AfterSuccessConnectHandler { get; }

        public Func<SignalRClient, Task> UnauthorizedAccessHandler { get; }

        public Func<Exception, Task> ErrorHandler { get; }

        public EventHandler<Exception> DisconnectedHandler { get; }

        public Func<HttpMessageHandler, HttpMessageHandler> HttpMessageHandlerFactory { get; }

        /// <summary>
        /// Doubles the wait after each failed try instead of waiting the same interval.
        /// </summary>
        public bool UseExponentialRetry { get; }
    }
}
