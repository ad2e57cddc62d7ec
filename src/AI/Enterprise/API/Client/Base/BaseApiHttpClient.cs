/*
 * Base for API clients that send GET, DELETE, PUT and POST calls through a shared HttpClient, each
 * wrapped in a Polly policy chain and an optional error handler. Every request method logs the
 * call with a fresh Id and uses the authorization provider unless an explicit token is given. It
 * then builds a delegate over the current HttpClient and hands it to
 * PollyExtensions.ExecuteReliableTaskAndCaptureErrorAsync, together with a policy that BuildPolicy
 * builds for each call. The constructor only stores the provider and settings, and HttpClient
 * stays null until a derived class calls InitializeHttpClient, which can be called again later to
 * swap provider, settings and client.
 */
using AI.Enterprise.API.Client.Authorization.Abstract;
using AI.Enterprise.API.Client.Exceptions;
using AI.Enterprise.API.Client.Helpers;
using AI.Enterprise.Contracts;
using Logger.Common;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Polly;
using Polly.Retry;
using Polly.Wrap;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Utilities.Common.Extensions;
using Utilities.Common.Reliable;

namespace AI.Enterprise.API.Client.Base
{
    public abstract class BaseApiHttpClient : IDisposable
    {
        #region Private fields.

        /// <summary>
        /// Replaced atomically by InitializeHttpClient. The request delegates read it through the
        /// HttpClient property at each attempt, not when they are built, so retries after a swap go
        /// to the new client.
        /// </summary>
        private HttpClient _httpClient;
        /// <summary>
        /// Used whenever a call passes no explicit token. It also supplies ApiUri for the log
        /// messages and the token refresh in the security retry policy.
        /// </summary>
        private IAuthorizationProvider _authProvider;
        /// <summary>
        /// Kept between InitializeHttpClient calls, so a call with null settings rebuilds the
        /// client from the last stored values. The default struct has decompression and infinite
        /// timeout off, and a null proxy and timeout.
        /// </summary>
        private HttpClientSettings _settings;
        /// <summary>
        /// Read each time BuildPolicy runs, so replacing it affects only requests started
        /// afterwards.
        /// </summary>
        private RetryHttpRequestSettings _retrySettings;

        /// <summary>
        /// Set to 1 by the first Dispose call. Interlocked.Exchange lets only one caller see the
        /// old value 0 and run DisposeInternal.
        /// </summary>
        private int _disposeCounter;

        #endregion

        #region Protected fields.

        /// <summary>
        /// Never null, because the constructor falls back to NullLogger.Instance.
        /// </summary>
        protected readonly ILogger Logger;

        #endregion

        #region Properties.

        /// <summary>
        /// Passed as the error handler of each request unless that call's options contain
        /// NoTriggerDisconnectedEvent, and cleared on dispose.
        /// </summary>
        public Func<Exception, Task> ErrorHandler { get; set; }
        /// <summary>
        /// Awaited by the proxy policy after a proxy authentication failure. Returning true keeps
        /// retrying, while returning false allows one last attempt. Cleared on dispose.
        /// </summary>
        public Func<Task<bool>> ProxyRequiredErrorHandler { get; set; }

        protected IAuthorizationProvider AuthProvider => _authProvider;

        protected HttpClient HttpClient => _httpClient;

        #endregion

        #region Constructors.

        /// <summary>
        /// settings defaults to an all-default struct and retrySettings to a new
        /// RetryHttpRequestSettings. No HttpClient is created here.
        /// </summary>
        protected BaseApiHttpClient(IAuthorizationProvider authProvider, ILogger logger,
            HttpClientSettings settings = default, RetryHttpRequestSettings retrySettings = null)
        {
            _authProvider = authProvider ?? throw new ArgumentNullException(nameof(authProvider));
            _settings = settings;
            _retrySettings = retrySettings ?? new RetryHttpRequestSettings();

            Logger = logger ?? NullLogger.Instance;
        }

        #endregion

        #region Public and protected methods.

        #region Common.

        /// <summary>
        /// Initialize <see cref="HttpClient"/>
        /// </summary>
        protected void InitializeHttpClient(IAuthorizationProvider authProvider,
            HttpClientSettings? settings = default,
            RetryHttpRequestSettings retrySettings = null)
        {
            // The provider is replaced even when only the settings are meant to change, and the
            // new provider is the one passed to CreateHttpClient below.
            _authProvider = authProvider ?? throw new ArgumentNullException(nameof(authProvider));

            // A null settings or retrySettings keeps the stored value rather than resetting it to
            // defaults.
            if (settings != null)
                _settings = settings.Value;

            if (retrySettings != null)
                _retrySettings = retrySettings;

            // The new client is built first and swapped in with Interlocked.Exchange, so
            // concurrent readers of HttpClient see either the old instance or the new one. The
            // replaced client is then disposed, and on the first call there is none to dispose.
            var previousHttpClient = Interlocked.Exchange(ref _httpClient, CreateHttpClient(AuthProvider, _settings));
            previousHttpClient?.Dispose();
        }

        /// <summary>
        /// Virtual hook for derived clients. The default forwards the stored settings fields to
        /// HttpClientHelper.GetHttpClient.
        /// </summary>
        protected virtual HttpClient CreateHttpClient(IAuthorizationProvider authProvider, HttpClientSettings settings) =>
            HttpClientHelper.GetHttpClient(authProvider,
                settings.UseDecompression, settings.UseInfinityTimeout, settings.ProxySettings, settings.Timeout);

        #endregion

        #region Get method.

        /// <summary>
        /// Get data as <see cref="T"/>
        /// </summary>
        protected Task<T> GetDataAsync<T>(string uri,
            IEnumerable<KeyValuePair<string, string>> requestParams = null,
            DataType dataType = DataType.Json,
            string authToken = null,
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None)
        {
            // Logging happens once per call, before any attempt, not once per retry.
            Trace(uri, HttpMethod.Get, requestParams);

            // A null or empty authToken means the provider authorizes the request; otherwise the
            // given token is sent. Both lambdas read HttpClient when invoked.
            Func<CancellationToken, Task<T>> func = 
                string.IsNullOrEmpty(authToken) 
                    ? (ct) => HttpClientHelper.GetAsync<T>(HttpClient, AuthProvider, uri, requestParams, dataType, ct) 
                    : (ct) => HttpClientHelper.GetAsync<T>(HttpClient, authToken, uri, requestParams, dataType, ct);

            // BuildPolicy returns null when options contain SkipRetries. The policy, delegate,
            // cancellation token and chosen error handler all go to the shared reliable-execution
            // helper.
            return PollyExtensions.ExecuteReliableTaskAndCaptureErrorAsync(BuildPolicy(options), func, cancellationToken, GetErrorHandler(options));
        }

        /// <summary>
        /// Get http response string.
        /// </summary>
        /// <param name="uri">Uri</param>
        /// <param name="requestParams">List of request params</param>
        /// <param name="authToken">Authorization token</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>Http response as string or exception</returns>
        protected Task<string> GetAsStringAsync(string uri, 
            IDictionary<string, string> requestParams = null, 
            string authToken = null,
            CancellationToken cancellationToken = default,
            DataType dataType = DataType.Json,
            InvokeOptions options = InvokeOptions.None)
        {
            Trace(uri, HttpMethod.Get, requestParams);

            // Same token choice and deferred HttpClient read as in GetDataAsync, except that the
            // helper returns the body as text.
            Func<CancellationToken, Task<string>> func = string.IsNullOrEmpty(authToken)
                ? (ct) => HttpClientHelper.GetStringAsync(HttpClient, AuthProvider, uri, requestParams, dataType, ct)
                : (ct) => HttpClientHelper.GetStringAsync(HttpClient, authToken, uri, requestParams, dataType, ct);

            return PollyExtensions.ExecuteReliableTaskAndCaptureErrorAsync(BuildPolicy(options), func, cancellationToken, GetErrorHandler(options));
        }

        /// <summary>
        /// Get Stream content.
        /// </summary>
        /// <param name="uri">Uri</param>
        /// <param name="requestParams">List of request params</param>
        /// <param name="authToken">Authorization token</param>
        /// <param name="cancellationToken">Cancellation token</param>
        protected Task<System.IO.Stream> GetAsStreamAsync(string uri,
            IDictionary<string, string> requestParams = null, 
            string authToken = null,
            CancellationToken cancellationToken = default, 
            InvokeOptions options = InvokeOptions.None)
        {
            Trace(uri, HttpMethod.Get, requestParams);

            // No dataType is passed for streams, unlike the other GET variants.
            Func<CancellationToken, Task<System.IO.Stream>> func = string.IsNullOrEmpty(authToken)
                ? (ct) => HttpClientHelper.GetStreamAsync(HttpClient, AuthProvider, uri, requestParams, ct)
                : (ct) => HttpClientHelper.GetStreamAsync(HttpClient, authToken, uri, requestParams, ct);

            return PollyExtensions.ExecuteReliableTaskAndCaptureErrorAsync(BuildPolicy(options), func, cancellationToken, GetErrorHandler(options));
        }

        #endregion

        #region Delete method.

        /// <summary>
        /// Delete request.
        /// </summary>
        /// <param name="uri">Uri</param>
        /// <param name="requestParams">List of request params</param>
        /// <param name="authToken">Authorization token</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>True - success, false - not.</returns>
        protected Task<bool> DeleteAsync(string uri, 
            IDictionary<string, string> requestParams = null, 
            string authToken = null,
            CancellationToken cancellationToken = default, 
            InvokeOptions options = InvokeOptions.None)
        {
            // DELETE, PUT and POST without a body all share RequestAsync and get a bool from
            // HttpClientHelper.SendAsync.
            return RequestAsync(HttpMethod.Delete, uri, requestParams, authToken, cancellationToken, options);
        }

        #endregion

        #region Put and Post methods.

        /// <summary>
        /// Put request.
        /// </summary>
        /// <param name="uri">Uri</param>
        /// <param name="requestParams">List of request params</param>
        /// <param name="authToken">Authorization token</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>True - success, false - not.</returns>
        protected Task<bool> PutAsync(string uri, 
            IDictionary<string, string> requestParams = null, 
            string authToken = null,
            CancellationToken cancellationToken = default, 
            InvokeOptions options = InvokeOptions.None)
        {
            return RequestAsync(HttpMethod.Put, uri, requestParams, authToken, cancellationToken, options);
        }

        /// <summary>
        /// Post request.
        /// </summary>
        /// <param name="uri">Uri</param>
        /// <param name="requestParams">List of request params</param>
        /// <param name="authToken">Authorization token</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>True - success, false - not.</returns>
        protected Task<bool> PostAsync(string uri, 
            IDictionary<string, string> requestParams = null, 
            string authToken = null,
            CancellationToken cancellationToken = default, 
            InvokeOptions options = InvokeOptions.None)
        {
            return RequestAsync(HttpMethod.Post, uri, requestParams, authToken, cancellationToken, options);
        }

        /// <summary>
        /// Put model.
        /// </summary>
        /// <param name="uri">Uri</param>
        /// <param name="data">Model to serialization as json.</param>
        /// <param name="requestParams">List of request params</param>
        /// <param name="dataType">Data format type: json, blob, etc.</param>
        /// <param name="authToken">Authorization token</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>True - success, false - not.</returns>
        protected Task<bool> PutDataAsync<T>(
            string uri, 
            T data, 
            IDictionary<string, string> requestParams = null,
            DataType dataType = DataType.Json, 
            string authToken = null, 
            CancellationToken cancellationToken = default, 
            InvokeOptions options = InvokeOptions.None)
        {
            // Calls that carry a body go through PutOrPostDataAsync, which also logs the body
            // under the same Id as the query parameters.
            return PutOrPostDataAsync(HttpMethod.Put, uri, data, requestParams, dataType, authToken, cancellationToken, options);
        }

        /// <summary>
        /// Post model.
        /// </summary>
        /// <param name="uri">Uri</param>
        /// <param name="data">Model to serialization as json.</param>
        /// <param name="requestParams">List of request params</param>
        /// <param name="dataType">Data format type: json, blob, etc.</param>
        /// <param name="authToken">Authorization token</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>True - success, false - not.</returns>
        protected Task<bool> PostDataAsync<T>(
            string uri,
            T data,
            IDictionary<string, string> requestParams = null,
            DataType dataType = DataType.Json,
            string authToken = null,
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None)
        {
            return PutOrPostDataAsync(HttpMethod.Post, uri, data, requestParams, dataType, authToken, cancellationToken, options);
        }

        /// <summary>
        /// Put model.
        /// </summary>
        /// <param name="uri">Uri</param>
        /// <param name="data">Model to serialization as json.</param>
        /// <param name="requestParams">List of request params</param>
        /// <param name="dataType">Data format type: json, blob, etc.</param>
        /// <param name="authToken">Authorization token</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>True - success, false - not.</returns>
        protected Task<U> PutDataAsync<T, U>(
            string uri, 
            T data, 
            IDictionary<string, string> requestParams = null,
            DataType dataType = DataType.Json, 
            string authToken = null, 
            CancellationToken cancellationToken = default, 
            InvokeOptions options = InvokeOptions.None)
        {
            // The two-type overloads send data as T and read the reply as U.
            return PutOrPostDataAsync<T, U>(HttpMethod.Put, uri, data, requestParams, dataType, authToken, cancellationToken, options);
        }

        /// <summary>
        /// Post model.
        /// </summary>
        /// <param name="uri">Uri</param>
        /// <param name="data">Model to serialization as json.</param>
        /// <param name="requestParams">List of request params</param>
        /// <param name="dataType">Data format type: json, blob, etc.</param>
        /// <param name="authToken">Authorization token</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>True - success, false - not.</returns>
        protected Task<U> PostDataAsync<T, U>(
            string uri,
            T data,
            IDictionary<string, string> requestParams = null,
            DataType dataType = DataType.Json,
            string authToken = null,
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None)
        {
            return PutOrPostDataAsync<T, U>(HttpMethod.Post, uri, data, requestParams, dataType, authToken, cancellationToken, options);
        }

        /// <summary>
        /// Post model and read received stream.
        /// </summary>
        /// <param name="uri">Uri</param>
        /// <param name="data">Model to serialization as json.</param>
        /// <param name="requestParams">List of request params</param>
        /// <param name="dataType">Data format type: json, blob, etc.</param>
        /// <param name="authToken">Authorization token</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>Response stream.</returns>
        protected Task<Stream> PostDataThenReadStreamAsync<T>(
            string uri,
            T data,
            IDictionary<string, string> requestParams = null,
            DataType dataType = DataType.Json,
            string authToken = null,
            CancellationToken cancellationToken = default, 
            InvokeOptions options = InvokeOptions.None)
        {
            // Only POST is exposed for the stream-reading variant, though the private helper takes
            // any method.
            return PutOrPostDataThenReadStreamAsync(HttpMethod.Post, uri, data, requestParams, dataType, authToken, cancellationToken, options);
        }

        #endregion

        #region Request MethodPipelineProvider.

        /// <summary>
        /// AggressiveInlining is only a hint to the JIT, and the behavior is the same whether or
        /// not the method is inlined.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private Task<bool> RequestAsync(HttpMethod requestMethod, string uri, 
            IDictionary<string, string> requestParams, string authToken, CancellationToken cancellationToken, InvokeOptions options)
        {
            Trace(uri, requestMethod, requestParams);

            Func<CancellationToken, Task<bool>> func = string.IsNullOrEmpty(authToken)
                ? (ct) => HttpClientHelper.SendAsync(HttpClient, AuthProvider, requestMethod, uri, requestParams, ct)
                : (ct) => HttpClientHelper.SendAsync(HttpClient, authToken, requestMethod, uri, requestParams, ct);

            return PollyExtensions.ExecuteReliableTaskAndCaptureErrorAsync(BuildPolicy(options), func, cancellationToken, GetErrorHandler(options));
        }

        #endregion

        #region Polices.

        /// <summary>
        /// A new policy chain is built for every call. Each WrapAsync makes the existing policy the
        /// outer one, so the order runs from security refresh (outermost) to proxy to connection
        /// retry (innermost). A connection failure is therefore retried by the inner policy before
        /// the outer policies see it. Returns null when options contain SkipRetries or every part
        /// is switched off.
        /// </summary>
        protected AsyncPolicy BuildPolicy(InvokeOptions options)
        {
            // SkipRetries overrides every other option and setting.
            if (options.Contains(InvokeOptions.SkipRetries)) return null;


            // Example: with UseAuthorizationRefreshRetry false and options containing only
            // SkipRetryRequiredProxy, only the connection policy is returned. With default
            // settings and no options, all three policies are wrapped.
            AsyncPolicy policy = null;
            if (_retrySettings.UseAuthorizationRefreshRetry)
                policy = GetSecurityTokenExpiredExceptionPolicy();

            if (!options.Contains(InvokeOptions.SkipRetryRequiredProxy))
                policy = policy?.WrapAsync(GetUpdateProxyAuthenticationPolicy()) ?? (AsyncPolicy)GetUpdateProxyAuthenticationPolicy();


            // The connection policy waits and retries up to Params.MaxRetryCount times, with
            // delays from CalcSleepDuration(attempt). It covers server errors,
            // HttpRequestExceptions except those caused by a timed-out socket, reset or refused
            // sockets, and ResponseStreamReadException.
            if (!options.Contains(InvokeOptions.SkipConnectionRetry))
                policy = policy?.WrapAsync(GetConnectionFailedExceptionPolicy()) ?? (AsyncPolicy)GetConnectionFailedExceptionPolicy();

            return policy;
        }

        /// <summary>
        /// Get auth token policy. If token is incorrect.
        /// </summary>
        /// <returns>Execution retry policy for refreshing of token.</returns>
        protected virtual AsyncRetryPolicy GetSecurityTokenExpiredExceptionPolicy() =>
            Policy
                .Handle<Exception>(exception => exception is Microsoft.IdentityModel.Tokens.SecurityTokenExpiredException || exception is UnauthorizedAccessException)
                .RetryAsync(
                    (exception, _) =>
                        {
                            // RetryAsync without a count retries once. An expired token or
                            // UnauthorizedAccessException therefore causes one forced refresh of
                            // the provider and one more attempt, and a second such failure
                            // propagates.
                            Logger.LogDebug(exception, "Refresh authorization token");
                            // The refresh is awaited before the retry and gets default instead of
                            // the request's cancellation token.
                            return AuthProvider.RefreshAuthorizationAsync(true, default);
                        });

        /// <summary>
        /// The flag is captured by this policy instance, and BuildPolicy makes a new policy per
        /// call, so each request starts with it false. On the first proxy authentication failure
        /// the retry is handled. If the handler returns false or is unset, the flag becomes true,
        /// the request runs once more, and a further such failure propagates. While the handler
        /// keeps returning true, retries continue without limit.
        /// </summary>
        protected virtual AsyncRetryPolicy GetUpdateProxyAuthenticationPolicy()
        {
            var isProxyRequiredHandled = false;
            return Policy
                .Handle<HttpRequestException>(ex => !isProxyRequiredHandled && ex.IsProxyAuthenticationRequiredException())
                .RetryForeverAsync(
                    async (_, _, _) =>
                    {
                        // The handler is awaited inside onRetry, so the next attempt starts only
                        // after it completes.
                        if (ProxyRequiredErrorHandler != null)
                            isProxyRequiredHandled = !await ProxyRequiredErrorHandler();
                        else
                            isProxyRequiredHandled = true;
                    });
        }

        /// <summary>
        /// Get policy if server down or connection not established.
        /// </summary>
        /// <returns>Execution retry policy. In the case if connection failed.</returns>
        protected virtual AsyncRetryPolicy GetConnectionFailedExceptionPolicy() =>
            Policy
                .Handle<Exception>(x => x.IsInternalServerException())
                .Or<HttpRequestException>(x =>
                                          x.InnerException is not SocketException socketException ||
                                          socketException.SocketErrorCode != SocketError.TimedOut)
                .Or<SocketException>(x =>
                                     x.SocketErrorCode == SocketError.ConnectionReset ||
                                     x.SocketErrorCode == SocketError.ConnectionRefused)
                .Or<ResponseStreamReadException>()
                .WaitAndRetryAsync(_retrySettings.Params.MaxRetryCount, attempt => _retrySettings.Params.CalcSleepDuration(attempt));

        #endregion

        #region Serialize.

        /// <summary>
        /// Logs the query parameters and the body under one shared Id before any attempt.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private Task<bool> PutOrPostDataAsync<T>(HttpMethod requestMethod, string uri, T data, IDictionary<string, string> requestParams,
            DataType dataType, string authToken, CancellationToken cancellationToken, InvokeOptions options)
        {
            Trace(uri, requestMethod, data, requestParams);

            Func<CancellationToken, Task<bool>> func =
                authToken.IsNullOrEmpty()
                    ? (ct) => HttpClientHelper.SendPutOrPostDataAsync(HttpClient, AuthProvider, requestMethod, uri, data, requestParams, dataType, ct)
                    : (ct) => HttpClientHelper.SendPutOrPostDataAsync(HttpClient, authToken, requestMethod, uri, data, requestParams, dataType, ct);

            return PollyExtensions.ExecuteReliableTaskAndCaptureErrorAsync(BuildPolicy(options), func, cancellationToken, GetErrorHandler(options));
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private Task<U> PutOrPostDataAsync<T, U>(HttpMethod requestMethod, string uri, T data, IDictionary<string, string> requestParams,
            DataType dataType, string authToken, CancellationToken cancellationToken, InvokeOptions options)
        {
            Trace(uri, requestMethod, data, requestParams);

            Func<CancellationToken, Task<U>> func =
                authToken.IsNullOrEmpty()
                    ? (ct) => HttpClientHelper.SendPutOrPostDataAsync<T, U>(HttpClient, AuthProvider, requestMethod, uri, data, requestParams, dataType, ct)
                    : (ct) => HttpClientHelper.SendPutOrPostDataAsync<T, U>(HttpClient, authToken, requestMethod, uri, data, requestParams, dataType, ct);

            return PollyExtensions.ExecuteReliableTaskAndCaptureErrorAsync(BuildPolicy(options), func, cancellationToken, GetErrorHandler(options));
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private Task<Stream> PutOrPostDataThenReadStreamAsync<T>(HttpMethod requestMethod, string uri, T data, IDictionary<string, string> requestParams,
            DataType dataType, string authToken, CancellationToken cancellationToken, InvokeOptions options)
        {
            Trace(uri, requestMethod, data, requestParams);

            Func<CancellationToken, Task<Stream>> func =
                authToken.IsNullOrEmpty()
                    ? (ct) => HttpClientHelper.SendPutOrPostDataThenReadStreamAsync(HttpClient, AuthProvider, requestMethod, uri, data, requestParams, dataType, ct)
                    : (ct) => HttpClientHelper.SendPutOrPostDataThenReadStreamAsync(HttpClient, authToken, requestMethod, uri, data, requestParams, dataType, ct);

            return PollyExtensions.ExecuteReliableTaskAndCaptureErrorAsync(BuildPolicy(options), func, cancellationToken, GetErrorHandler(options));
        }

        #endregion

        #endregion

        #region Private methods.

        /// <summary>
        /// Returns null when the options contain NoTriggerDisconnectedEvent or when no ErrorHandler
        /// is set.
        /// </summary>
        private Func<Exception, Task> GetErrorHandler(InvokeOptions options)
        {
            return !options.Contains(InvokeOptions.NoTriggerDisconnectedEvent) && ErrorHandler != null ? ErrorHandler : null;
        }

        /// <summary>
        /// The body-logging overload supplies operationId so that both of its log entries share one
        /// Id. Otherwise a fresh Guid is made per call.
        /// </summary>
        private void Trace(string uri, HttpMethod methodType, IEnumerable<KeyValuePair<string, string>> parameters, Guid? operationId = null)
        {
            var guid = operationId ?? Guid.NewGuid();

            Logger.LogDebug(GetBaseDebugMessage(uri, methodType, guid));

            // Any() starts an enumeration before Dump reads the sequence again, so a lazily built
            // sequence is walked twice.
            if (parameters != null && parameters.Any())
                Logger.Dump($"Request with Id {guid} query parameters:", parameters);
        }

        protected void Trace<T>(string uri, HttpMethod methodType, T data, IDictionary<string, string> parameters)
        {
            var guid = Guid.NewGuid();

            Trace(uri, methodType, parameters, guid);

            // The body is dumped even when it is null and when there are no query parameters.
            Logger.Dump($"Request with Id {guid} body", data);
        }

        /// <summary>
        /// AuthProvider.ApiUri and uri are joined with no separator, so the logged address is
        /// exactly their concatenation. methodType prints as its method name, such as GET.
        /// </summary>
        protected string GetBaseDebugMessage(string uri, HttpMethod methodType, Guid operationId) => $"Send {methodType} request {AuthProvider.ApiUri}{uri} with Id {operationId}";
        /// <summary>
        /// Same text without the method name.
        /// </summary>
        protected string GetBaseDebugMessageWithoutType(string uri, Guid operationId) => $"Send request {AuthProvider.ApiUri}{uri} with Id {operationId}";

        #endregion

        #region Disposable.

        /// <summary>
        /// Runs at most once, from Dispose. It clears both handlers, so this object no longer holds
        /// their targets, and then disposes the current client.
        /// </summary>
        protected virtual void DisposeInternal()
        {
            ErrorHandler = null;
            ProxyRequiredErrorHandler = null;
            HttpClient.Dispose();
        }

        public void Dispose()
        {
            // A second or concurrent Dispose sees 1 and does nothing.
            if (Interlocked.Exchange(ref _disposeCounter, 1) == 0)
                DisposeInternal();
        }

        #endregion
    }
}
