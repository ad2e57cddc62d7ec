using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using AI.Enterprise.Contracts;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.DependencyInjection;

namespace SignalR.Client
{
    /// <summary>
    /// One SignalR hub connection (Microsoft.AspNetCore.SignalR.Client): connects with retries and a
    /// bearer token from the token factory, sends hub invocations and dispatches the hub's calls to
    /// the handlers registered with On.
    /// </summary>
    public sealed class SignalRClient : IAsyncDisposable
    {
        private SignalRConnectParams _connectParams;
        private HubConnection _connection;
        private bool _disposed;

        public SignalRClient(SignalRConnectParams connectParams, Func<CancellationToken, Task<string>> tokenFactory)
        {
            _connectParams = connectParams ?? throw new ArgumentNullException(nameof(connectParams));
            _connection = Build(connectParams, tokenFactory);
        }

        public bool IsConnected => _connection.State == HubConnectionState.Connected;

        public string ClientId => _connectParams.ClientId;

        /// <summary>
        /// Drops the current connection, with its handlers, and makes a new one from the parameters.
        /// </summary>
        public async Task ConfigureAsync(SignalRConnectParams connectParams, Func<CancellationToken, Task<string>> tokenFactory)
        {
            await _connection.DisposeAsync();
            _connectParams = connectParams ?? throw new ArgumentNullException(nameof(connectParams));
            _connection = Build(connectParams, tokenFactory);
        }

        /// <summary>
        /// Tries up to MaxRetryConnectCount times (once with InvokeOptions.DisableRetry). A refused
        /// token goes to the unauthorized handler and is tried again at once; other failures go to
        /// the error handler and wait the retry interval. The last failure is thrown.
        /// </summary>
        public async Task ConnectAsync(CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
        {
            for (var attempt = 1; ; attempt++)
            {
                try
                {
                    await _connection.StartAsync(cancellationToken);
                    break;
                }
                catch (Exception ex) when (!cancellationToken.IsCancellationRequested)
                {
                    var unauthorized = ex is HttpRequestException { StatusCode: HttpStatusCode.Unauthorized };
                    if (unauthorized)
                    {
                        await (_connectParams.UnauthorizedAccessHandler?.Invoke(this) ?? Task.CompletedTask);
                    }
                    else
                    {
                        await (_connectParams.ErrorHandler?.Invoke(ex) ?? Task.CompletedTask);
                    }
                    if (options.Contains(InvokeOptions.DisableRetry) || attempt >= _connectParams.MaxRetryConnectCount)
                    {
                        throw;
                    }
                    if (!unauthorized)
                    {
                        await Task.Delay(GetRetryInterval(attempt), cancellationToken);
                    }
                }
            }
            _connectParams.AfterSuccessConnectHandler?.Invoke(this);
        }

        /// <summary>
        /// Stops the connection; a disposed client has none left to stop.
        /// </summary>
        public Task DisconnectAsync(CancellationToken cancellationToken = default)
        {
            return _disposed ? Task.CompletedTask : _connection.StopAsync(cancellationToken);
        }

        public ValueTask DisposeAsync()
        {
            _disposed = true;
            return _connection.DisposeAsync();
        }

        public void On<T>(string methodName, Func<T, Task> handler)
        {
            _connection.On(methodName, handler);
        }

        public void On<T>(string methodName, Action<T> handler)
        {
            _connection.On(methodName, handler);
        }

        public void On(string methodName, Func<Task> handler)
        {
            _connection.On(methodName, handler);
        }

        /// <summary>
        /// Invokes the hub method and waits for the hub to complete it; an error of the hub method
        /// is thrown here.
        /// </summary>
        public Task SendMessageAsync<T>(string methodName, T data, CancellationToken cancellationToken = default)
        {
            return _connection.InvokeAsync(methodName, data, cancellationToken);
        }

        private TimeSpan GetRetryInterval(int attempt)
        {
            return _connectParams.UseExponentialRetry
                ? _connectParams.ConnectionRetryInterval * Math.Pow(2, attempt - 1)
                : _connectParams.ConnectionRetryInterval;
        }

        private HubConnection Build(SignalRConnectParams connectParams, Func<CancellationToken, Task<string>> tokenFactory)
        {
            var builder = new HubConnectionBuilder()
                .WithUrl(connectParams.ServiceUri, options =>
                {
                    if (tokenFactory != null)
                    {
                        options.AccessTokenProvider = () => tokenFactory(CancellationToken.None);
                    }
                    if (connectParams.ClientId != null)
                    {
                        options.Headers[AI.Enterprise.Notifications.Messages.NotificationsConstants.ClientIdHeaderName] = connectParams.ClientId;
                    }
                    if (connectParams.HttpMessageHandlerFactory != null)
                    {
                        options.HttpMessageHandlerFactory = connectParams.HttpMessageHandlerFactory;
                    }
                });
            if (connectParams.UseJsonFormatter)
            {
                builder.AddNewtonsoftJsonProtocol();
            }
            else
            {
                builder.AddMessagePackProtocol();
            }
            var connection = builder.Build();
            // A stop asked for by the client closes without an exception; only a lost connection
            // reaches the disconnected handler.
            connection.Closed += exception =>
            {
                if (exception != null)
                {
                    connectParams.DisconnectedHandler?.Invoke(this, exception);
                }
                return Task.CompletedTask;
            };
            return connection;
        }
    }
}
