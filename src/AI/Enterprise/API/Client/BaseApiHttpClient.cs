/*
 * Provides an abstract base for REST API clients in which every GET, PUT, POST and DELETE helper
 * logs the request, builds a lambda that calls HttpClientHelper, and runs it through a Polly
 * policy assembled per call from InvokeOptions. Each lambda authenticates either through the
 * stored authorization provider or, when a non-empty authToken is passed, through that token
 * instead. The helpers read the HttpClient property directly, so a derived class must call
 * InitializeHttpClient before issuing requests. Dispose runs the cleanup once, and
 * HttpClientSettings carries the values used to create the client.
 */
namespace AI.Enterprise.API.Client
{
    using AI.Enterprise.API.Client.Authorization;
    using AI.Enterprise.API.Client.Base;
    using AI.Enterprise.API.Client.Helpers;
    using AI.Enterprise.Contracts;
    using Messages.DataContracts;
    using Microsoft.Extensions.Logging;
    using Microsoft.Extensions.Logging.Abstractions;
    using Polly;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net.Http;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Threading.Tasks;
    using global::Logger.Common;
    using Utilities.Common.Extensions;
    using Utilities.Common.Reliable;

    /// <summary>Base class for client http</summary>
    public abstract class BaseApiHttpClient : IDisposable
    {
        /// <summary>Http client</summary>
        private HttpClient _httpClient;

        /// <summary>Authorization provider</summary>
        private IAuthorizationProvider _authProvider;

        /// <summary>http settings</summary>
        private HttpClientSettings _settings;

        /// <summary>Http retry client settings</summary>
        private RetryHttpRequestSettings _retrySettings;

        /// <summary>Dispose counter for multithreading dispose</summary>
        private int _disposeCounter;


        /// <summary>Initializes a new instance of the <see cref="BaseApiHttpClient"/> class.</summary>
        /// <param name="authProvider">Authorization provider.</param>
        /// <param name="logger">Logger</param>
        /// <param name="settings">Http client seetings</param>
        /// <param name="retrySettings">Http retry client seetings</param>
        protected BaseApiHttpClient(IAuthorizationProvider authProvider, ILogger logger, HttpClientSettings settings = default, RetryHttpRequestSettings retrySettings = null)
        {
            // A null provider fails here at construction rather than later, when request lambdas
            // or debug messages dereference AuthProvider.
            _authProvider = authProvider ?? throw new ArgumentNullException(nameof(authProvider));
            // When no settings are passed, the default struct gives false for both flags and null
            // for the proxy and the timeout.
            _settings = settings;
            // Falls back to a locally built instance so that BuildPolicy and
            // GetConnectionFailedExceptionPolicy can read _retrySettings without null checks.
            _retrySettings = retrySettings ?? new RetryHttpRequestSettings(null, true, true);
            // NullLogger lets every Trace and policy callback log without checking for a missing
            // logger.
            Logger = logger ?? NullLogger.Instance;
        }

        /// <summary>Occurs when error you need to handle.</summary>
        public Func<Exception, Task> ErrorHandler { get; set; }

        /// <summary>Occurs when the proxy require authentication.</summary>
        public Func<Task<bool>> ProxyRequiredErrorHandler { get; set; }

        /// <summary>Rest API authorization provider.</summary>
        protected IAuthorizationProvider AuthProvider => _authProvider;

        /// <summary>Rest API http client.</summary>
        protected HttpClient HttpClient => _httpClient;

        /// <summary>Initializes the HTTP client.</summary>
        /// <param name="authProvider">Authorization provider.</param>
        /// <param name="settings">HTTP client settings</param>
        /// <param name="retrySettings">retry settings</param>
        protected void InitializeHttpClient(IAuthorizationProvider authProvider, HttpClientSettings? settings = null, RetryHttpRequestSettings retrySettings = default)
        {
            // Replaces the provider given to the constructor; a null provider throws before any
            // settings or the client change.
            _authProvider = authProvider ?? throw new ArgumentNullException(nameof(authProvider));

            // A null argument keeps the settings already stored, so a call that passes only a
            // provider reuses the constructor's settings.
            if (settings != null)
                _settings = settings.Value;

            // A null argument keeps the retry settings already stored, so the constructor's
            // fallback instance survives a later call that omits them.
            if (retrySettings != null)
                _retrySettings = retrySettings;

            // Interlocked.Exchange stores the new client and returns the previous one, which is
            // then disposed; on the first call the previous value is null and the null-conditional
            // skips disposal.
            Interlocked.Exchange(ref _httpClient, CreateHttpClient(_authProvider, _settings))?.Dispose();
        }


        /// <summary>Creates the HTTP client.</summary>
        /// <param name="authProvider">Provider for authorization.</param>
        /// <param name="settings">HTTP client settings</param>
        protected virtual HttpClient CreateHttpClient(IAuthorizationProvider authProvider, HttpClientSettings settings)
        {
            // Virtual so a derived class can build the client differently; the default forwards
            // each settings field unchanged, including a null Timeout.
            return HttpClientHelper.GetHttpClient(authProvider, settings.UseDecompression, settings.UseInfinityTimeout, settings.ProxySettings,
                settings.Timeout);
        }

        /// <summary>
        /// Fetches uri with query parameters and reads the response as T in the given data format,
        /// under the retry policy and error handler chosen from options.
        /// </summary>
        protected Task<T> GetDataAsync<T>(string uri, IDictionary<string, string> requestParams = null, DataType dataType = DataType.Json, string authToken = null, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
        {
            Trace(uri, HttpMethod.Get, requestParams);
            // A null or empty authToken authenticates through AuthProvider; any other value is
            // passed to the helper instead of the provider.
            Func<CancellationToken, Task<T>> action = string.IsNullOrEmpty(authToken)
                ? (ct => HttpClientHelper.GetAsync<T>(HttpClient, AuthProvider, uri, requestParams, dataType, ct))
                : (ct => HttpClientHelper.GetAsync<T>(HttpClient, authToken, uri, requestParams, dataType, ct));
            // The lambda takes its cancellation token as a parameter, so the policy can run it
            // again for each attempt; BuildPolicy returns null when options include NoRetry.
            return BuildPolicy(options).ExecuteReliableTaskAndCaptureErrorAsync(action, cancellationToken, GetErrorHandler(options));
        }

        /// <summary>
        /// Same flow as GetDataAsync but returns the response body as a string.
        /// </summary>
        protected Task<string> GetAsStringAsync(string uri, IDictionary<string, string> requestParams = null, string authToken = null, CancellationToken cancellationToken = default, DataType dataType = DataType.Json, InvokeOptions options = InvokeOptions.None)
        {
            Trace(uri, HttpMethod.Get, requestParams);
            Func<CancellationToken, Task<string>> action = string.IsNullOrEmpty(authToken)
                ? (ct => HttpClientHelper.GetStringAsync(HttpClient, AuthProvider, uri, requestParams, dataType, ct))
                : (ct => HttpClientHelper.GetStringAsync(HttpClient, authToken, uri, requestParams, dataType, ct));
            return BuildPolicy(options).ExecuteReliableTaskAndCaptureErrorAsync(action, cancellationToken, GetErrorHandler(options));
        }

        /// <summary>
        /// Same flow as GetDataAsync but returns the response body as a stream and takes no data
        /// format.
        /// </summary>
        protected Task<Stream> GetAsStreamAsync(string uri, IDictionary<string, string> requestParams = null, string authToken = null, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
        {
            Trace(uri, HttpMethod.Get, requestParams);
            Func<CancellationToken, Task<Stream>> action = string.IsNullOrEmpty(authToken)
                ? (ct => HttpClientHelper.GetStreamAsync(HttpClient, AuthProvider, uri, requestParams, ct))
                : (ct => HttpClientHelper.GetStreamAsync(HttpClient, authToken, uri, requestParams, ct));
            return BuildPolicy(options).ExecuteReliableTaskAndCaptureErrorAsync(action, cancellationToken, GetErrorHandler(options));
        }

        /// <summary>
        /// Sends a DELETE with only query parameters and no body; the bool result comes from
        /// HttpClientHelper.SendAsync.
        /// </summary>
        protected Task<bool> DeleteAsync(string uri, IDictionary<string, string> requestParams = null, string authToken = null, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
        {
            return RequestAsync(HttpMethod.Delete, uri, requestParams, authToken, cancellationToken, options);
        }

        protected Task<bool> PutAsync(string uri, IDictionary<string, string> requestParams = null, string authToken = null, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
        {
            return RequestAsync(HttpMethod.Put, uri, requestParams, authToken, cancellationToken, options);
        }

        protected Task<bool> PostAsync(string uri, IDictionary<string, string> requestParams = null, string authToken = null, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
        {
            return RequestAsync(HttpMethod.Post, uri, requestParams, authToken, cancellationToken, options);
        }

        /// <summary>
        /// Sends data as the PUT body in the given format and returns the helper's bool result
        /// rather than a response body.
        /// </summary>
        protected Task<bool> PutDataAsync<T>(string uri, T data, IDictionary<string, string> requestParams = null, DataType dataType = DataType.Json, string authToken = null, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
        {
            return PutOrPostDataAsync<T>(HttpMethod.Put, uri, data, requestParams, dataType, authToken, cancellationToken, options);
        }

        protected Task<bool> PostDataAsync<T>(string uri, T data, IDictionary<string, string> requestParams = null, DataType dataType = DataType.Json, string authToken = null, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
        {
            return PutOrPostDataAsync<T>(HttpMethod.Post, uri, data, requestParams, dataType, authToken, cancellationToken, options);
        }

        /// <summary>
        /// Sends data as the PUT body and reads the response back as U.
        /// </summary>
        protected Task<U> PutDataAsync<T, U>(string uri, T data, IDictionary<string, string> requestParams = null, DataType dataType = DataType.Json, string authToken = null, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
        {
            return PutOrPostDataAsync<T, U>(HttpMethod.Put, uri, data, requestParams, dataType, authToken, cancellationToken, options);
        }

        protected Task<U> PostDataAsync<T, U>(string uri, T data, IDictionary<string, string> requestParams = null, DataType dataType = DataType.Json, string authToken = null, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
        {
            return PutOrPostDataAsync<T, U>(HttpMethod.Post, uri, data, requestParams, dataType, authToken, cancellationToken, options);
        }

        /// <summary>
        /// Posts data and hands back the response body as a stream instead of deserializing it.
        /// </summary>
        protected Task<Stream> PostDataThenReadStreamAsync<T>(string uri, T data, IDictionary<string, string> requestParams = null, DataType dataType = DataType.Json, string authToken = null, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
        {
            return PutOrPostDataThenReadStreamAsync(HttpMethod.Post, uri, data, requestParams, dataType, authToken, cancellationToken, options);
        }

        /// <summary>
        /// Shared by DeleteAsync, PutAsync and PostAsync, which differ only in the HTTP method they
        /// pass.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private Task<bool> RequestAsync(HttpMethod requestMethod, string uri, IDictionary<string, string> requestParams, string authToken, CancellationToken cancellationToken, InvokeOptions options)
        {
            Trace(uri, requestMethod, requestParams);
            Func<CancellationToken, Task<bool>> action = string.IsNullOrEmpty(authToken)
                ? (ct => HttpClientHelper.SendAsync(HttpClient, AuthProvider, requestMethod, uri, requestParams, ct))
                : (ct => HttpClientHelper.SendAsync(HttpClient, authToken, requestMethod, uri, requestParams, ct));
            return BuildPolicy(options).ExecuteReliableTaskAndCaptureErrorAsync(action, cancellationToken, GetErrorHandler(options));
        }

        /// <summary>Build the policy.</summary>
        /// <param name="options">Invoke options</param>
        protected Polly.AsyncPolicy BuildPolicy(InvokeOptions options)
        {
            // NoRetry returns null before any other flag is checked, so all three policies are
            // skipped.
            if (options.Contains(InvokeOptions.NoRetry))
                return null;

            // Policies are wrapped outer to inner in the order added: token refresh, then proxy
            // authentication, then connection failure. With options None and refresh retry
            // enabled, a call runs as token(proxy(connection(action))), so connection failures are
            // retried first and reach the outer policies only after those retries run out. With
            // refresh retry off and both other flags set, the method returns null.
            Polly.AsyncPolicy policy = null;
            if (_retrySettings.UseAuthorizationRefreshRetry)
                policy = GetSecurityTokenExpiredExceptionPolicy();

            if (!options.Contains(InvokeOptions.NoProxyAuthRetry))
            {
                // A new policy is built on each call, so the flag captured inside the proxy policy
                // starts false for every request.
                var proxyPolicy = GetUpdateProxyAuthenticationPolicy();
                policy = policy == null ? (Polly.AsyncPolicy)proxyPolicy : policy.WrapAsync(proxyPolicy);
            }

            if (!options.Contains(InvokeOptions.NoConnectionFailedRetry))
            {
                var connectionPolicy = GetConnectionFailedExceptionPolicy();
                policy = policy == null ? (Polly.AsyncPolicy)connectionPolicy : policy.WrapAsync(connectionPolicy);
            }

            return policy;
        }

        /// <summary>
        /// The constant's value is its own identifier text through nameof.
        /// </summary>
        protected static class KnownContextVariables
        {
            public const string ProxyRequiredErrorHandleDeclined = nameof(ProxyRequiredErrorHandleDeclined);
        }

        /// <summary>
        /// Retries without limit while the call throws SecurityTokenExpiredException, refreshing
        /// authorization before each retry; the loop ends only when the action stops throwing that
        /// exception or another exception escapes.
        /// </summary>
        protected virtual Polly.Retry.AsyncRetryPolicy GetSecurityTokenExpiredExceptionPolicy()
        {
            return Policy.Handle<Microsoft.IdentityModel.Tokens.SecurityTokenExpiredException>().RetryForeverAsync(
                (exception, retryCount) =>
                {
                    Logger.LogDebug(exception, "Refresh authorization token");
                    return AuthProvider.RefreshAuthorizationAsync();
                });
        }

        /// <summary>
        /// Retries on proxy-authentication failures for as long as ProxyRequiredErrorHandler keeps
        /// returning true. When it returns false, or no handler is set, the flag flips and the
        /// predicate stops matching. The retry already scheduled still runs, so a handler that
        /// returns true, true, false allows a fourth attempt, and a further proxy failure then
        /// propagates.
        /// </summary>
        protected virtual Polly.Retry.AsyncRetryPolicy GetUpdateProxyAuthenticationPolicy()
        {
            var isProxyRequiredHandled = false;
            return Policy
                .Handle<HttpRequestException>(ex => !isProxyRequiredHandled && ex.IsProxyAuthenticationRequiredException())
                .RetryForeverAsync(
                    async (exception, retryCount, context) =>
                    {
                        if (ProxyRequiredErrorHandler != null)
                        {
                            var processed = await ProxyRequiredErrorHandler().ConfigureAwait(false);
                            // A handler result of true keeps the flag false, so the next proxy
                            // failure is handled again.
                            isProxyRequiredHandled = !processed;
                        }
                        else isProxyRequiredHandled = true;
                    });
        }

        /// <summary>
        /// Retries up to MaxRetryCount times, so at most MaxRetryCount plus one executions,
        /// sleeping CalcSleepDuration for each attempt number. It matches exceptions for which
        /// IsInternalServerException is true, every HttpRequestException, socket resets or refusals
        /// and ResponseStreamReadException. Because this policy is innermost and takes any
        /// HttpRequestException, a proxy-authentication failure is retried here first and reaches
        /// the proxy policy only after these retries are exhausted.
        /// </summary>
        protected virtual Polly.Retry.AsyncRetryPolicy GetConnectionFailedExceptionPolicy()
        {
            return Policy
                .Handle<Exception>(x => x.IsInternalServerException())
                .Or<HttpRequestException>()
                .Or<System.Net.Sockets.SocketException>(x => x.SocketErrorCode == System.Net.Sockets.SocketError.ConnectionReset ||
                                                                x.SocketErrorCode == System.Net.Sockets.SocketError.ConnectionRefused)
                .Or<AI.Enterprise.API.Client.Exceptions.ResponseStreamReadException>()
                .WaitAndRetryAsync(_retrySettings.Params.MaxRetryCount, attempt => RetrySettings.CalcSleepDuration(attempt, _retrySettings.Params));
        }

        /// <summary>
        /// Shared by PutDataAsync and PostDataAsync with a bool result; Trace also dumps the body.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private Task<bool> PutOrPostDataAsync<T>(HttpMethod requestMethod, string uri, T data, IDictionary<string, string> requestParams, DataType dataType, string authToken, CancellationToken cancellationToken, InvokeOptions options)
        {
            Trace(uri, requestMethod, data, requestParams);
            Func<CancellationToken, Task<bool>> action = string.IsNullOrEmpty(authToken)
                ? (ct => HttpClientHelper.SendPutOrPostDataAsync(HttpClient, AuthProvider, requestMethod, uri, data, requestParams, dataType, ct))
                : (ct => HttpClientHelper.SendPutOrPostDataAsync(HttpClient, authToken, requestMethod, uri, data, requestParams, dataType, ct));
            return BuildPolicy(options).ExecuteReliableTaskAndCaptureErrorAsync(action, cancellationToken, GetErrorHandler(options));
        }

        /// <summary>
        /// Generic counterpart that reads the response as U; shared by the two-type-parameter
        /// PutDataAsync and PostDataAsync.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private Task<U> PutOrPostDataAsync<T, U>(HttpMethod requestMethod, string uri, T data, IDictionary<string, string> requestParams, DataType dataType, string authToken, CancellationToken cancellationToken, InvokeOptions options)
        {
            Trace(uri, requestMethod, data, requestParams);
            Func<CancellationToken, Task<U>> action = authToken.IsNullOrEmpty()
                ? (ct => HttpClientHelper.SendPutOrPostDataAsync<T, U>(HttpClient, AuthProvider, requestMethod, uri, data, requestParams, dataType, ct))
                : (ct => HttpClientHelper.SendPutOrPostDataAsync<T, U>(HttpClient, authToken, requestMethod, uri, data, requestParams, dataType, ct));
            return BuildPolicy(options).ExecuteReliableTaskAndCaptureErrorAsync(action, cancellationToken, GetErrorHandler(options));
        }

        /// <summary>
        /// Used by PostDataThenReadStreamAsync to send a body and return the response stream.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private Task<Stream> PutOrPostDataThenReadStreamAsync<T>(HttpMethod requestMethod, string uri, T data, IDictionary<string, string> requestParams, DataType dataType, string authToken, CancellationToken cancellationToken, InvokeOptions options)
        {
            Trace(uri, requestMethod, data, requestParams);
            Func<CancellationToken, Task<Stream>> action = authToken.IsNullOrEmpty()
                ? (ct => HttpClientHelper.SendPutOrPostDataThenReadStreamAsync(HttpClient, AuthProvider, requestMethod, uri, data, requestParams, dataType, ct))
                : (ct => HttpClientHelper.SendPutOrPostDataThenReadStreamAsync(HttpClient, authToken, requestMethod, uri, data, requestParams, dataType, ct));
            return BuildPolicy(options).ExecuteReliableTaskAndCaptureErrorAsync(action, cancellationToken, GetErrorHandler(options));
        }

        /// <summary>
        /// NoErrorHandler passes null; otherwise ErrorHandler is read at call time, so it may also
        /// be null if never set.
        /// </summary>
        private Func<Exception, Task> GetErrorHandler(InvokeOptions options) =>
            !options.Contains(InvokeOptions.NoErrorHandler) ? ErrorHandler : null;

        /// <summary>
        /// A generated id is used when none is passed; Trace&lt;T&gt; passes its own so the URI
        /// line, parameters and body share one id.
        /// </summary>
        protected void Trace(string uri, HttpMethod methodType, IDictionary<string, string> parameters, Guid? operationId = null)
        {
            operationId ??= Guid.NewGuid();
            Logger.LogDebug(GetBaseDebugMessage(uri, methodType, operationId.Value));
            // Query parameters are dumped only when the dictionary is non-null and has at least
            // one entry.
            if (parameters != null && parameters.Any())
                Logger.Dump($"Request with Id {operationId.Value} query parameters:", parameters);
        }

        protected void Trace<T>(string uri, HttpMethod methodType, T data, IDictionary<string, string> parameters)
        {
            // One id is generated here and reused for both the request line and the body dump.
            var operationId = Guid.NewGuid();
            Trace(uri, methodType, parameters, operationId);
            Logger.Dump($"Request with Id {operationId} body", data);
        }

        /// <summary>
        /// ApiUri and uri are joined with no separator added, so any slash between them must come
        /// from one of the two values.
        /// </summary>
        protected string GetBaseDebugMessage(string uri, HttpMethod methodType, Guid operationId)
        {
            return $"Send {methodType} request {AuthProvider.ApiUri}{uri} with Id {operationId}";
        }

        protected string GetBaseDebugMessageWithoutType(string uri, Guid operationId)
        {
            return $"Send request {AuthProvider.ApiUri}{uri} with Id {operationId}";
        }

        /// <summary>
        /// Clears both handler delegates so the client no longer references their targets, then
        /// disposes the HTTP client; an override should call this base method to keep the disposal.
        /// </summary>
        protected virtual void DisposeInternal()
        {
            ErrorHandler = null;
            ProxyRequiredErrorHandler = null;
            HttpClient?.Dispose();
        }

        #region Dispose pattern

        /// <summary>Releases the unmanaged resources used by the <see cref="BaseApiHttpClient"/> and optionally releases the managed resources.</summary>
        public void Dispose()
        {
            // Exchange sets the counter to 1 and returns the previous value, so only the first
            // caller sees 0 and DisposeInternal runs once even under concurrent Dispose calls.
            if (Interlocked.Exchange(ref _disposeCounter, 1) == 0)
                DisposeInternal();
        }

        #endregion

        /// <summary>Logger Client</summary>
        protected readonly ILogger Logger;
    }

    /// <summary>Struct that wraps parameters for HTTP client</summary>
    public readonly struct HttpClientSettings
    {
        /// <summary>Required to use decompression</summary>
        public readonly bool UseDecompression;

        /// <summary>Required to infinity timeout</summary>
        public readonly bool UseInfinityTimeout;

        /// <summary>Embedded proxy settings </summary>
        public readonly ProxySettings ProxySettings;

        /// <summary>
        /// Optional request timeout passed to HttpClientHelper.GetHttpClient; null is forwarded
        /// unchanged.
        /// </summary>
        public readonly TimeSpan? Timeout;

        /// <summary>Constructor of HTTPClient settings</summary>
        /// <param name="useDecompression">Required to use decompression</param>
        /// <param name="useInfinityTimeout">Required to use infinity timeout</param>
        /// <param name="proxySettings">Proxy settings</param>
        /// <param name="timeout">Request timeout</param>
        public HttpClientSettings(bool useDecompression = false, bool useInfinityTimeout = false, ProxySettings proxySettings = null, TimeSpan? timeout = null)
        {
            UseDecompression = useDecompression;
            UseInfinityTimeout = useInfinityTimeout;
            ProxySettings = proxySettings;
            Timeout = timeout;
        }
    }
}
