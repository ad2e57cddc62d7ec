/*
 * Wraps a SignalR client to talk to a notifications service. Subscribing sends a
 * SubscribeOnNotification message, registers a traced handler on the connection and then records
 * the subscription in a SubscriptionStateKeeper; unsubscribing mirrors this order. Tokens come
 * from an ITokenProvider: a non-forced refresh runs whenever the SignalR client asks for a token,
 * and a forced refresh runs through the unauthorized-access callback or on a server
 * NeedRefreshToken call. A lifetime CancellationTokenSource ties those refreshes to the client and
 * is cancelled on disposal. Disconnecting and reconfiguring both clear the saved subscription
 * state.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using AI.Enterprise.Notifications.Client.Interfaces;
using AI.Enterprise.Notifications.Client.SubscriptionState;
using AI.Enterprise.Notifications.Messages;
using AI.Enterprise.Notifications.Messages.Common;
using AI.Enterprise.Contracts;
using Logger.Common;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using SignalR.Client;

namespace AI.Enterprise.Notifications.Client
{
    public sealed class NotificationsClient : INotificationsClient, IAsyncDisposable
    {
        private readonly SignalRClient _client;
        /// <summary>
        /// Appended to the configured service URI by GetFullServiceUri.
        /// </summary>
        private const string RelativeUri = "notifyApi/notifications";
        private readonly SubscriptionStateKeeper _stateKeeper;
        private readonly ITokenProvider _tokenProvider;
        private readonly SignalRConnectParams _connectParams;
        /// <summary>
        /// Its token is passed to every token refresh, so cancelling it on disposal cancels pending
        /// refreshes.
        /// </summary>
        private CancellationTokenSource _lifetimeCancellation;
        /// <summary>
        /// Stays 0 until the first DisposeAsync call sets it to 1.
        /// </summary>
        private int _disposeCounter;
        private readonly ILogger _logger;

        /// <summary>
        /// Same as the other constructor with the error handler and connection parameters swapped
        /// in order; it only forwards.
        /// </summary>
        public NotificationsClient(
            ITokenProvider tokenProvider,
            ILogger logger,
            string clientId,
            Func<Exception, Task> onError,
            ConnectionParams connectionParams,
            EventHandler<Exception> disconnectedHandler = null,
            Func<HttpMessageHandler, HttpMessageHandler> httpMessageHandlerFactory = null,
            bool useJsonFormatter = false
        ) : this(tokenProvider, logger, clientId, connectionParams, onError, disconnectedHandler, httpMessageHandlerFactory, useJsonFormatter)
        {
        }

        public NotificationsClient(
            ITokenProvider tokenProvider,
            ILogger logger,
            string clientId,
            ConnectionParams connectionParams,
            Func<Exception, Task> connectionErrorHandler,
            EventHandler<Exception> disconnectedHandler = null,
            Func<HttpMessageHandler, HttpMessageHandler> httpMessageHandlerFactory = null,
            bool useJsonFormatter = false)
        {
            // Checked first because its ServiceUri is read below. The tokenProvider is checked
            // where it is assigned, while a null logger falls back to a no-op logger.
            if (connectionParams is null)
            {
                throw new ArgumentNullException(nameof(connectionParams));
            }

            _logger = logger ?? NullLogger.Instance;
            ErrorHandler = connectionErrorHandler;
            _tokenProvider = tokenProvider ?? throw new ArgumentNullException(nameof(tokenProvider));
            // The connect parameters bind this instance's callbacks for a successful connect, for
            // unauthorized access and for errors. Without a disconnect handler, disconnects are
            // logged as errors.
            _connectParams = new SignalRConnectParams(GetFullServiceUri(connectionParams.ServiceUri),
                clientId,
                connectionParams.ConnectionRetryInterval,
                useJsonFormatter,
                connectionParams.MaxRetryConnectCount,
                AfterSuccessConnectHandler,
                OnUnauthorizedAccessHandlerAsync,
                OnErrorAsync,
                disconnectedHandler ?? ((sender, exception) =>
                {
                    _logger.LogError(exception, "Notifications client disconnected with error");
                }), httpMessageHandlerFactory, connectionParams.UseExponentialRetry);
            _client = new SignalRClient(_connectParams, GetTokenAsync);
            _stateKeeper = new SubscriptionStateKeeper();
            // Disposing the token provider disconnects this client, which also clears the saved
            // subscriptions.
            _tokenProvider.DisposeHandler = () =>
            {
                return DisconnectAsync();
            };
            _lifetimeCancellation = new CancellationTokenSource();
        }

        public bool IsConnected => _client.IsConnected;

        public Func<Exception, Task> ErrorHandler { get; set; }
        public DateTime? LastSyncDate { get; private set; }

        /// <summary>
        /// Allowed only while disconnected. It drops the saved subscriptions and applies the same
        /// connect parameters and token source to the SignalR client again.
        /// </summary>
        public Task ReconfigureAsync()
        {
            if (IsConnected)
            {
                throw new InvalidOperationException("Can't configure started client");
            }
            _stateKeeper.DeleteAllSubscriptions();
            return _client.ConfigureAsync(_connectParams, GetTokenAsync);
        }

        public Task ConnectAsync(CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
        {
            return _client.ConnectAsync(cancellationToken, options);
        }

        public async Task DisconnectAsync(CancellationToken cancellationToken = default)
        {
            // Subscriptions are cleared only after the SignalR disconnect completes, so if it
            // throws they stay saved.
            await _client.DisconnectAsync(cancellationToken);
            _stateKeeper.DeleteAllSubscriptions();
        }

        public async ValueTask DisposeAsync()
        {
            // Exchange returns the old value, so only the first caller sees 0 and runs the
            // cleanup; later calls return at once. Clearing ErrorHandler first makes OnErrorAsync
            // a no-op for errors raised while disposing.
            if (Interlocked.Exchange(ref _disposeCounter, 1) == 0)
            {
                ErrorHandler = null;
                _lifetimeCancellation.Cancel();
                _lifetimeCancellation = null;
                await _client.DisposeAsync();
            }
        }

        public Task SendMessageAsync<T>(string notificationTypeName, T data, CancellationToken cancellationToken = default)
        {
            return SendInternalAsync(notificationTypeName, data, cancellationToken);
        }


        public async Task SubscribeOnMessageAsync<T>(string notificationTypeName, Action<T> handler, IReadOnlyCollection<Guid> messageIds = null, CancellationToken cancellationToken = default)
        {
            _logger.LogDebug("Subscribe on notification '{}'", notificationTypeName);
            // The subscribe message goes to the server first. If that call throws, no handler is
            // registered and nothing is saved.
            var subscription = await RegistrationSubscriptionAsync(notificationTypeName, messageIds, cancellationToken);
            // The synchronous handler is wrapped to return a completed task, so both overloads
            // share the traced async path.
            _client.On(notificationTypeName, (T x) => HandleMessageWithTraceAsync(x, notificationTypeName, state =>
            {
                handler(state);
                return Task.CompletedTask;
            }));
            _stateKeeper.SaveSubscription(subscription, handler);
        }

        public async Task SubscribeOnMessageAsync<T>(string notificationTypeName, Func<T, Task> handler, IReadOnlyCollection<Guid> messageIds = null, CancellationToken cancellationToken = default)
        {
            _logger.LogDebug("Subscribe on notification '{}'", notificationTypeName);
            // Same order as the Action overload: server registration, then the local handler, then
            // the saved state.
            var subscription = await RegistrationSubscriptionAsync(notificationTypeName, messageIds, cancellationToken);
            _client.On(notificationTypeName, (T x) => HandleMessageWithTraceAsync(x, notificationTypeName, handler));
            _stateKeeper.SaveSubscription(subscription, handler);
        }

        public async Task UnsubscribeOnMessageAsync(string notificationTypeName, IReadOnlyCollection<Guid> messageIds = null, CancellationToken cancellationToken = default)
        {
            _logger.LogDebug("Unsubscribe on notification '{}'", notificationTypeName);
            var message = new SubscriptionOnNotification { Ids = messageIds, NotificationTypeName = notificationTypeName };
            // Local state changes only after the unsubscribe message was sent without an
            // exception.
            await SendInternalAsync("UnsubscribeOnNotification", message, cancellationToken);
            _stateKeeper.RemoveSubscription(notificationTypeName, messageIds);
        }

        /// <summary>
        /// Runs after each successful connect and registers the server's NeedRefreshToken call,
        /// which forces a token refresh.
        /// </summary>
        private void AfterSuccessConnectHandler(SignalRClient client)
        {
            _logger.LogDebug("Success connect to notifications service. ClientId: {}", client.ClientId);
            client.On("NeedRefreshToken", async () =>
            {
                _logger.LogDebug("Received need refresh token notification. Sending refresh");
                await _tokenProvider.RefreshTokenAsync(true, _lifetimeCancellation.Token);
            });
        }

        private Task OnUnauthorizedAccessHandlerAsync(SignalRClient arg)
        {
            // Passes true as the first argument, where GetTokenAsync passes false.
            return _tokenProvider.RefreshTokenAsync(true, _lifetimeCancellation.Token);
        }

        private async Task<SubscriptionOnNotification> RegistrationSubscriptionAsync(string notificationTypeName, IReadOnlyCollection<Guid> messageIds = null, CancellationToken cancellationToken = default)
        {
            var subscription = new SubscriptionOnNotification { NotificationTypeName = notificationTypeName, Ids = messageIds };
            await SendInternalAsync("SubscribeOnNotification", subscription, cancellationToken);
            return subscription;
        }

        private string GetFullServiceUri(string baseUri)
        {
            Uri result = new Uri(new Uri(baseUri), RelativeUri);
            return result.ToString();
        }

        private Task SendInternalAsync<T>(string notificationTypeName, T data, CancellationToken cancellationToken)
        {
            // Every outgoing call goes through here, including the subscribe and unsubscribe
            // control messages, with the hub method name as the first argument.
            return _client.SendMessageAsync(notificationTypeName, data, cancellationToken);
        }

        private Task OnErrorAsync(Exception ex)
        {
            // With no handler set, the error is swallowed and a completed task is returned.
            return ErrorHandler?.Invoke(ex) ?? Task.CompletedTask;
        }

        private async Task<string> GetTokenAsync(CancellationToken ct)
        {
            // The linked source is cancelled when either the client lifetime token or the caller's
            // token is cancelled.
            var cts = CancellationTokenSource.CreateLinkedTokenSource(_lifetimeCancellation.Token, ct);
            var token = cts.Token;
            // The refresh runs before CurrentToken is read, so the returned value reflects any
            // refresh the provider chose to do.
            await _tokenProvider.RefreshTokenAsync(false, token);
            return _tokenProvider.CurrentToken;
        }

        private async Task HandleMessageWithTraceAsync<T>(T state, string eventName, Func<T, Task> handler)
        {
            // Only MessageBase payloads carry an Id for the log lines.
            var message = state as MessageBase;
            if (message is not null)
            {
                _logger.Dump("Received notification '{}' message with id {}. Data: ", state, eventName, message.Id);
            }
            else
            {
                _logger.Dump("Received notification '{}' message. Data: ", state, eventName);
            }
            try
            {
                await handler(state);
            }
            catch (Exception ex)
            {
                if (message is not null)
                {
                    _logger.LogError(ex, "Error occured at handling notification '{}' message with id {}", eventName, message.Id);
                }
                else
                {
                    _logger.LogError(ex, "Error occured at handling notification '{}' message", eventName);
                }

                // Rethrown after logging, so whoever awaits the handler task still sees the
                // failure.
                throw;
            }
        }
    }
}
