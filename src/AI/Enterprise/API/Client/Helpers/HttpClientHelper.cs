/*
 * Every request method except DownloadFileAsync ends in one of four private senders that share one
 * pipeline. CreateRequest builds the URI, runs a header setter and sets Accept; HttpClient sends
 * the request; ThrowOnResponseFailureAsync rejects failures. The sender then ignores the body,
 * decodes it, returns it as text, or copies it to memory. Most request methods come in two
 * overloads that differ only in that setter: the provider's SetHttpHeaders or a plain Bearer
 * token. Request bodies are passed as Func<HttpContent>, so they are made only inside
 * CreateRequest. Requests and responses are disposed before return, so bodies are read in full
 * first; only DownloadFileAsync streams.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using AI.Common.PathUtils;
using AI.Enterprise.API.Client.Authorization.Abstract;
using AI.Enterprise.API.Client.Base;
using AI.Enterprise.API.Client.Exceptions;
using AI.Enterprise.Contracts.ApiException;
using Messages.DataContracts.GlobalSettings;
using MessagePack;
using MessagePack.Resolvers;
using Newtonsoft.Json;

namespace AI.Enterprise.API.Client.Helpers;

/// <summary>
/// The transport of the API clients: builds each request (query string, headers from the
/// authorization provider or a given bearer token, a JSON, MessagePack or form body), sends it and
/// turns the answer into the result type, or a failed answer into an exception that the retry
/// policies of <see cref="BaseApiHttpClient"/> know: 401 gives UnauthorizedAccessException (token
/// refresh), 403 ForbiddenAccessException, 407 HttpRequestException (proxy), any other status an
/// EnterpriseApiException, which for 5xx wraps an HttpRequestException (connection retry).
/// </summary>
internal static class HttpClientHelper
{
    /// <summary>
    /// The exact media-type strings, compared with the response Content-Type in SendAndReadAsync
    /// and sent in Accept and in the request Content-Type.
    /// </summary>
    private const string JsonMediaType = "application/json";
    private const string MessagePackMediaType = "application/x-msgpack";
    /// <summary>
    /// 81920 bytes, which is 80 × 1024: the chunk size for upload stream content, its progress
    /// wrapper, and the download copy loop.
    /// </summary>
    private const int BufferSize = 81920;

    /// <summary>
    /// The contractless resolver serializes types that have no MessagePack attributes, keyed by
    /// member name. Writing and reading share these options, so both sides use the same layout.
    /// </summary>
    private static readonly MessagePackSerializerOptions MessagePackOptions = ContractlessStandardResolver.Options;

    /// <summary>
    /// Returns a new client with its own handler on every call. With a null timeout and
    /// useInfinityTimeout false, HttpClient keeps its default of 100 seconds.
    /// </summary>
    public static HttpClient GetHttpClient(IAuthorizationProvider authProvider, bool useDecompression, bool useInfinityTimeout,
        ProxySettings proxySettings, TimeSpan? timeout)
    {
        // All turns on gzip, deflate and Brotli; the handler then advertises them in
        // Accept-Encoding and unpacks answers itself.
        var handler = new HttpClientHandler
        {
            AutomaticDecompression = useDecompression ? DecompressionMethods.All : DecompressionMethods.None
        };
        // The provider adjusts the handler before the client owns it, because HttpClientHandler
        // settings cannot change after its first request.
        authProvider.SetHttpHandlerOptions(handler);

        // Routes are relative to the whole API URL, also when it has a path of its own; a provider
        // without one (FUS with no host) leaves the address to the requests.
        var baseAddress = authProvider.ApiUri == null ? null : new Uri(authProvider.ApiUri.AbsoluteUri.TrimEnd('/') + "/");
        // With an ApiUri ending in /api, the base becomes /api/, so a relative "projects" resolves
        // to /api/projects. Without the trailing slash it would resolve to /projects.
        var httpClient = new HttpClient(handler) { BaseAddress = baseAddress };
        // The infinite timeout takes precedence over any given timeout.
        if (useInfinityTimeout)
            httpClient.Timeout = Timeout.InfiniteTimeSpan;
        else if (timeout != null)
            httpClient.Timeout = timeout.Value;

        return httpClient;
    }

    /// <summary>
    /// The provider sets the headers on each request as it is built, not once on the client.
    /// </summary>
    public static Task<T> GetAsync<T>(HttpClient httpClient, IAuthorizationProvider authProvider, string uri,
        IEnumerable<KeyValuePair<string, string>> requestParams, DataType dataType, CancellationToken cancellationToken) =>
        SendAndReadAsync<T>(httpClient, authProvider.SetHttpHeaders, HttpMethod.Get, uri, requestParams, null, dataType, cancellationToken);

    /// <summary>
    /// The same request with only a Bearer header; an empty token sends the request without
    /// authorization.
    /// </summary>
    public static Task<T> GetAsync<T>(HttpClient httpClient, string authToken, string uri,
        IEnumerable<KeyValuePair<string, string>> requestParams, DataType dataType, CancellationToken cancellationToken) =>
        SendAndReadAsync<T>(httpClient, x => x.SetHttpHeaderBearerToken(authToken), HttpMethod.Get, uri, requestParams, null, dataType, cancellationToken);

    /// <summary>
    /// Returns the body as UTF-8 text whatever its content type, with no JSON parsing, so a JSON
    /// string keeps its quotes.
    /// </summary>
    public static Task<string> GetStringAsync(HttpClient httpClient, IAuthorizationProvider authProvider, string uri,
        IDictionary<string, string> requestParams, DataType dataType, CancellationToken cancellationToken) =>
        SendAndReadStringAsync(httpClient, authProvider.SetHttpHeaders, HttpMethod.Get, uri, requestParams, dataType, cancellationToken);

    public static Task<string> GetStringAsync(HttpClient httpClient, string authToken, string uri,
        IDictionary<string, string> requestParams, DataType dataType, CancellationToken cancellationToken) =>
        SendAndReadStringAsync(httpClient, x => x.SetHttpHeaderBearerToken(authToken), HttpMethod.Get, uri, requestParams, dataType, cancellationToken);

    /// <summary>
    /// Sends no body and asks for JSON; the returned stream holds the whole answer.
    /// </summary>
    public static Task<Stream> GetStreamAsync(HttpClient httpClient, IAuthorizationProvider authProvider, string uri,
        IDictionary<string, string> requestParams, CancellationToken cancellationToken) =>
        SendAndReadStreamAsync(httpClient, authProvider.SetHttpHeaders, HttpMethod.Get, uri, requestParams, null, DataType.Json, cancellationToken);

    public static Task<Stream> GetStreamAsync(HttpClient httpClient, string authToken, string uri,
        IDictionary<string, string> requestParams, CancellationToken cancellationToken) =>
        SendAndReadStreamAsync(httpClient, x => x.SetHttpHeaderBearerToken(authToken), HttpMethod.Get, uri, requestParams, null, DataType.Json, cancellationToken);

    /// <summary>
    /// For calls judged by status alone: returns true on success and throws otherwise, so false
    /// never comes back.
    /// </summary>
    public static Task<bool> SendAsync(HttpClient httpClient, IAuthorizationProvider authProvider, HttpMethod method, string uri,
        IDictionary<string, string> requestParams, CancellationToken cancellationToken) =>
        SendAndCheckAsync(httpClient, authProvider.SetHttpHeaders, method, uri, requestParams, null, DataType.Json, cancellationToken);

    public static Task<bool> SendAsync(HttpClient httpClient, string authToken, HttpMethod method, string uri,
        IDictionary<string, string> requestParams, CancellationToken cancellationToken) =>
        SendAndCheckAsync(httpClient, x => x.SetHttpHeaderBearerToken(authToken), method, uri, requestParams, null, DataType.Json, cancellationToken);

    /// <summary>
    /// data is serialized only when the request is built, through the CreateContent thunk; null
    /// data sends a request without a body.
    /// </summary>
    public static Task<bool> SendPutOrPostDataAsync<T>(HttpClient httpClient, IAuthorizationProvider authProvider, HttpMethod method,
        string uri, T data, IDictionary<string, string> requestParams, DataType dataType, CancellationToken cancellationToken) =>
        SendAndCheckAsync(httpClient, authProvider.SetHttpHeaders, method, uri, requestParams, () => CreateContent(data, dataType), dataType, cancellationToken);

    public static Task<bool> SendPutOrPostDataAsync<T>(HttpClient httpClient, string authToken, HttpMethod method,
        string uri, T data, IDictionary<string, string> requestParams, DataType dataType, CancellationToken cancellationToken) =>
        SendAndCheckAsync(httpClient, x => x.SetHttpHeaderBearerToken(authToken), method, uri, requestParams, () => CreateContent(data, dataType), dataType, cancellationToken);

    /// <summary>
    /// The answer is decoded into U; an empty body yields default(U), which is null for a class.
    /// </summary>
    public static Task<U> SendPutOrPostDataAsync<T, U>(HttpClient httpClient, IAuthorizationProvider authProvider, HttpMethod method,
        string uri, T data, IDictionary<string, string> requestParams, DataType dataType, CancellationToken cancellationToken) =>
        SendAndReadAsync<U>(httpClient, authProvider.SetHttpHeaders, method, uri, requestParams, () => CreateContent(data, dataType), dataType, cancellationToken);

    public static Task<U> SendPutOrPostDataAsync<T, U>(HttpClient httpClient, string authToken, HttpMethod method,
        string uri, T data, IDictionary<string, string> requestParams, DataType dataType, CancellationToken cancellationToken) =>
        SendAndReadAsync<U>(httpClient, x => x.SetHttpHeaderBearerToken(authToken), method, uri, requestParams, () => CreateContent(data, dataType), dataType, cancellationToken);

    /// <summary>
    /// Sends data and returns the answer as a read-only in-memory stream.
    /// </summary>
    public static Task<Stream> SendPutOrPostDataThenReadStreamAsync<T>(HttpClient httpClient, IAuthorizationProvider authProvider,
        HttpMethod method, string uri, T data, IDictionary<string, string> requestParams, DataType dataType, CancellationToken cancellationToken) =>
        SendAndReadStreamAsync(httpClient, authProvider.SetHttpHeaders, method, uri, requestParams, () => CreateContent(data, dataType), dataType, cancellationToken);

    public static Task<Stream> SendPutOrPostDataThenReadStreamAsync<T>(HttpClient httpClient, string authToken,
        HttpMethod method, string uri, T data, IDictionary<string, string> requestParams, DataType dataType, CancellationToken cancellationToken) =>
        SendAndReadStreamAsync(httpClient, x => x.SetHttpHeaderBearerToken(authToken), method, uri, requestParams, () => CreateContent(data, dataType), dataType, cancellationToken);

    /// <summary>
    /// Sends the file as the part "file" of a multipart form, with the form parameters beside it;
    /// progress gets (bytes sent, total).
    /// </summary>
    public static Task<bool> SendPutOrPostFileAsStreamAsync(HttpClient httpClient, IAuthorizationProvider authProvider,
        HttpMethod method, string uri, SystemPath pathToFile, Action<int> onProgress, Action<long, long> progress,
        IDictionary<string, string> formParams, CancellationToken cancellationToken) =>
        SendAndCheckAsync(httpClient, authProvider.SetHttpHeaders, method, uri, null,
            () => CreateFileContent(pathToFile, progress, formParams), DataType.Json, cancellationToken);

    /// <summary>
    /// The same upload, but the answer is decoded into T. No query string is added, because the
    /// form parameters travel in the body.
    /// </summary>
    public static Task<T> SendPutOrPostFileAsStreamAsync<T>(HttpClient httpClient, IAuthorizationProvider authProvider,
        HttpMethod method, string uri, SystemPath pathToFile, Action<int> onProgress, Action<long, long> progress,
        IDictionary<string, string> formParams, CancellationToken cancellationToken) =>
        SendAndReadAsync<T>(httpClient, authProvider.SetHttpHeaders, method, uri, null,
            () => CreateFileContent(pathToFile, progress, formParams), DataType.Json, cancellationToken);

    /// <summary>
    /// Writes the answer to pathToFile, or, when the name comes from the response, to the file of
    /// that name in the folder pathToFile; progress gets (bytes received, total).
    /// </summary>
    public static async Task<DownloadedFileOptions> DownloadFileAsync(HttpClient httpClient, IAuthorizationProvider authProvider,
        string uri, SystemPath pathToFile, Action<int> onProgress, Action<long, long> progress,
        bool downloadFileNameFromResponse, CancellationToken cancellationToken)
    {
        // Built here rather than through a shared sender, because the body must stay open for
        // streaming.
        using var request = CreateRequest(authProvider.SetHttpHeaders, HttpMethod.Get, uri, null, null, DataType.Json);
        // ResponseHeadersRead returns as soon as the headers arrive, so the body is copied to disk
        // in chunks rather than buffered whole.
        using var response = await httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancellationToken);
        // Checked before any file or folder is created, so a failed request leaves nothing on
        // disk.
        await ThrowOnResponseFailureAsync(response, uri);

        var filePath = pathToFile;
        if (downloadFileNameFromResponse)
        {
            // The filename* value is preferred over filename, and wrapping quotes are stripped, so
            // a quoted report.pdf becomes report.pdf.
            var disposition = response.Content.Headers.ContentDisposition;
            var fileName = (disposition?.FileNameStar ?? disposition?.FileName)?.Trim('"');
            // A missing or empty name gives a random file name inside the folder pathToFile.
            filePath = pathToFile.Append(string.IsNullOrEmpty(fileName) ? SystemPath.GetRandomFileName() : fileName);
        }
        // Creates the target's parent folder in either case.
        filePath.GetDirectoryPath().CreateDirectoryIfNotExists();

        // Total is 0 when the answer has no Content-Length, for example when it is chunked, so
        // progress handlers must accept a total of 0 while received grows.
        var total = response.Content.Headers.ContentLength ?? 0;
        try
        {
            await using var source = await response.Content.ReadAsStreamAsync(cancellationToken);
            // FileMode.Create truncates an existing file of that name.
            await using var target = filePath.OpenFile(FileMode.Create, FileAccess.Write);
            var buffer = new byte[BufferSize];
            long received = 0;
            int read;
            // Each read returns up to 81920 bytes, and returns 0 only at the end of the body; a
            // 200000-byte answer takes at least three reads.
            while ((read = await source.ReadAsync(buffer, cancellationToken)) > 0)
            {
                await target.WriteAsync(buffer.AsMemory(0, read), cancellationToken);
                received += read;
                // Progress is reported after each write, so received never counts bytes that have
                // not yet been handed to the file.
                progress?.Invoke(received, total);
            }
        }
        catch (Exception exception) when (exception is IOException or HttpRequestException)
        {
            // Cancellation is not in the filter and passes through unwrapped.
            throw new ResponseStreamReadException($"Response of {uri} was not read to its end", exception);
        }

        // ContentType is the bare media type without charset, or null when the server sent none.
        return new DownloadedFileOptions
        {
            ContentType = response.Content.Headers.ContentType?.MediaType,
            FilePath = filePath
        };
    }

    /// <summary>
    /// The Accept header for the data type: MessagePack or JSON.
    /// </summary>
    public static void SetHttpHeaderDataFormat(HttpRequestMessage httpRequestMessage, DataType dataType)
    {
        // Clearing first replaces any Accept value a header setter added earlier, so exactly one
        // value is sent.
        httpRequestMessage.Headers.Accept.Clear();
        // Only MessagePack changes the value; every other DataType, forms included, asks for JSON.
        httpRequestMessage.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue(
            dataType == DataType.MessagePack ? MessagePackMediaType : JsonMediaType));
    }

    /// <summary>
    /// Sets "Authorization: Bearer token"; an empty token sets nothing.
    /// </summary>
    public static void SetHttpHeaderBearerToken(this HttpRequestMessage httpRequestMessage, string token)
    {
        if (!string.IsNullOrEmpty(token))
            httpRequestMessage.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
    }

    public static HttpRequestMessage SetHttpHeadersByAuthProvider(this HttpRequestMessage httpRequestMessage, IAuthorizationProvider authProvider)
    {
        authProvider.SetHttpHeaders(httpRequestMessage);
        return httpRequestMessage;
    }

    /// <summary>
    /// Headers.Add appends to an existing header of that name, and throws for content headers or a
    /// malformed value.
    /// </summary>
    public static HttpRequestMessage SetCustomHttpHeader(this HttpRequestMessage httpRequestMessage, string name, string value)
    {
        httpRequestMessage.Headers.Add(name, value);
        return httpRequestMessage;
    }

    /// <summary>
    /// Only the status is looked at, never the body; the request and response are disposed on
    /// return.
    /// </summary>
    private static async Task<bool> SendAndCheckAsync(HttpClient httpClient, Action<HttpRequestMessage> setHeaders, HttpMethod method,
        string uri, IEnumerable<KeyValuePair<string, string>> requestParams, Func<HttpContent> content, DataType dataType,
        CancellationToken cancellationToken)
    {
        using var request = CreateRequest(setHeaders, method, uri, requestParams, content, dataType);
        using var response = await httpClient.SendAsync(request, cancellationToken);
        // Throws on any non-success status, so reaching the return means success.
        await ThrowOnResponseFailureAsync(response, uri);
        return true;
    }

    /// <summary>
    /// The decoder follows the response's Content-Type, not the requested dataType, so a JSON
    /// answer to a MessagePack request is still read.
    /// </summary>
    private static async Task<T> SendAndReadAsync<T>(HttpClient httpClient, Action<HttpRequestMessage> setHeaders, HttpMethod method,
        string uri, IEnumerable<KeyValuePair<string, string>> requestParams, Func<HttpContent> content, DataType dataType,
        CancellationToken cancellationToken)
    {
        using var request = CreateRequest(setHeaders, method, uri, requestParams, content, dataType);
        using var response = await httpClient.SendAsync(request, cancellationToken);
        await ThrowOnResponseFailureAsync(response, uri);

        // The whole body is read first, so an empty one can be told apart before decoding.
        var body = await ReadBodyAsync(response, uri, cancellationToken);
        // An empty body, as with 204 No Content, gives default(T): null for classes, 0 or false
        // for value types.
        if (body.Length == 0)
            return default;

        // MediaType leaves out parameters, so "application/json; charset=utf-8" compares equal to
        // application/json.
        var mediaType = response.Content.Headers.ContentType?.MediaType;
        if (mediaType == MessagePackMediaType)
            return MessagePackSerializer.Deserialize<T>(body, MessagePackOptions, cancellationToken);

        // Anything that is not MessagePack is read as UTF-8 text.
        var text = Encoding.UTF8.GetString(body);
        // A string answer that is not JSON is the string itself.
        if (typeof(T) == typeof(string) && mediaType != JsonMediaType)
            return (T)(object)text;

        // For a string T with a JSON type, the quotes are removed, so a quoted abc becomes abc.
        return JsonConvert.DeserializeObject<T>(text);
    }

    /// <summary>
    /// Returns the raw text, or an empty string for an empty body, with no decoding by content
    /// type.
    /// </summary>
    private static async Task<string> SendAndReadStringAsync(HttpClient httpClient, Action<HttpRequestMessage> setHeaders,
        HttpMethod method, string uri, IEnumerable<KeyValuePair<string, string>> requestParams, DataType dataType,
        CancellationToken cancellationToken)
    {
        using var request = CreateRequest(setHeaders, method, uri, requestParams, null, dataType);
        using var response = await httpClient.SendAsync(request, cancellationToken);
        await ThrowOnResponseFailureAsync(response, uri);
        return Encoding.UTF8.GetString(await ReadBodyAsync(response, uri, cancellationToken));
    }

    /// <summary>
    /// The answer is read whole into memory, so the stream stays usable after the response is
    /// disposed.
    /// </summary>
    private static async Task<Stream> SendAndReadStreamAsync(HttpClient httpClient, Action<HttpRequestMessage> setHeaders,
        HttpMethod method, string uri, IEnumerable<KeyValuePair<string, string>> requestParams, Func<HttpContent> content,
        DataType dataType, CancellationToken cancellationToken)
    {
        using var request = CreateRequest(setHeaders, method, uri, requestParams, content, dataType);
        using var response = await httpClient.SendAsync(request, cancellationToken);
        await ThrowOnResponseFailureAsync(response, uri);
        // writable false gives a read-only stream over the body bytes, positioned at 0.
        return new MemoryStream(await ReadBodyAsync(response, uri, cancellationToken), false);
    }

    /// <summary>
    /// Order matters here: content first, then the header setter, then Accept last, so Accept wins
    /// over any value the setter set.
    /// </summary>
    private static HttpRequestMessage CreateRequest(Action<HttpRequestMessage> setHeaders, HttpMethod method, string uri,
        IEnumerable<KeyValuePair<string, string>> requestParams, Func<HttpContent> content, DataType dataType)
    {
        // Null params leave the uri as given; otherwise QueryHelper adds them to the uri as a
        // query string.
        var requestUri = requestParams == null ? uri : QueryHelper.AddQueryString(uri, requestParams);
        // The thunk runs here, so each request gets fresh content, and disposing the request also
        // disposes that content.
        var request = new HttpRequestMessage(method, requestUri) { Content = content?.Invoke() };
        setHeaders(request);
        SetHttpHeaderDataFormat(request, dataType);
        return request;
    }

    /// <summary>
    /// A null body sends no content.
    /// </summary>
    private static HttpContent CreateContent<T>(T data, DataType dataType)
    {
        if (data == null)
            return null;

        // For the two form kinds, data must be a sequence of string pairs, or the cast throws
        // InvalidCastException.
        switch (dataType)
        {
            case DataType.MessagePack:
                // Uses the same contractless options as reading, and labels the bytes
                // application/x-msgpack.
                var bytes = new ByteArrayContent(MessagePackSerializer.Serialize(data, MessagePackOptions));
                bytes.Headers.ContentType = new MediaTypeHeaderValue(MessagePackMediaType);
                return bytes;
            case DataType.Form:
            case DataType.FormDataWithoutFile:
                // Both form kinds produce multipart/form-data with one text part per pair, named
                // by its key; a null value becomes an empty string.
                var form = new MultipartFormDataContent();
                foreach (var field in (IEnumerable<KeyValuePair<string, string>>)data)
                    form.Add(new StringContent(field.Value ?? string.Empty), field.Key);
                return form;
            default:
                // Json and any other kind: JSON text sent with Content-Type application/json;
                // charset=utf-8.
                return new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8, JsonMediaType);
        }
    }

    private static HttpContent CreateFileContent(SystemPath pathToFile, Action<long, long> progress, IDictionary<string, string> formParams)
    {
        var form = new MultipartFormDataContent();
        // The file is opened as the content is built, and read in 81920-byte chunks while the
        // request is sent.
        var file = new StreamContent(pathToFile.OpenFileRead(), BufferSize);
        file.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
        // The part carries the file's own name, so a path ending in scan.zip sends the filename
        // scan.zip.
        form.Add(file, "file", pathToFile.GetName());
        // Null formParams count as none, so only the file is sent.
        foreach (var field in formParams ?? new Dictionary<string, string>())
            form.Add(new StringContent(field.Value ?? string.Empty), field.Key);

        // Without a progress callback the plain form is sent; with one, the form is wrapped using
        // the same buffer size.
        return progress == null ? form : new StreamContentWithProgress(form, progress, BufferSize);
    }

    /// <summary>
    /// Cancellation is not caught here and reaches the caller unchanged.
    /// </summary>
    private static async Task<byte[]> ReadBodyAsync(HttpResponseMessage response, string uri, CancellationToken cancellationToken)
    {
        try
        {
            return await response.Content.ReadAsByteArrayAsync(cancellationToken);
        }
        catch (Exception exception) when (exception is IOException or HttpRequestException)
        {
            throw new ResponseStreamReadException($"Response of {uri} was not read to its end", exception);
        }
    }

    /// <summary>
    /// As an extension it also checks responses sent outside this class; when called without uri,
    /// it takes the request's own URI.
    /// </summary>
    public static async Task ThrowOnResponseFailureAsync(this HttpResponseMessage response, string uri = null)
    {
        // Only statuses 200 to 299 pass; a 3xx that the handler did not follow, such as 304, is
        // treated as a failure.
        if (response.IsSuccessStatusCode)
            return;

        // Falls back to the URI of the sent request, which can itself be null.
        uri ??= response.RequestMessage?.RequestUri?.ToString();

        var statusCode = response.StatusCode;
        // These three statuses throw before the body is read, so their messages carry no server
        // text.
        switch (statusCode)
        {
            case HttpStatusCode.Unauthorized:
                throw new UnauthorizedAccessException(string.Format(Constants.UnauthorizedErrorMessage, uri));
            case HttpStatusCode.Forbidden:
                throw new ForbiddenAccessException(string.Format(Constants.ForbiddenErrorMessage, uri));
            case HttpStatusCode.ProxyAuthenticationRequired:
                throw new HttpRequestException($"Proxy authentication required. Request uri : {uri}", null, statusCode);
        }

        // Read without a cancellation token; an empty body deserializes to a null model.
        var body = await response.Content.ReadAsStringAsync();
        ApiErrorModel errorModel = null;
        try
        {
            // JSON of another shape still parses, leaving unmatched fields unset; only text that
            // cannot become the object lands in the catch.
            errorModel = JsonConvert.DeserializeObject<ApiErrorModel>(body);
        }
        catch (JsonException)
        {
            // Not an error model: the text goes into the message only.
        }

        // For example, a 404 for projects/7 reads "Request projects/7 failed with 404 NotFound: "
        // followed by the body.
        var message = $"Request {uri} failed with {(int)statusCode} {statusCode}: {body}";
        // More than 499 means 500 and up: a 502 gets the inner exception, and a 429 does not.
        var inner = (int)statusCode > 499 ? new HttpRequestException(message, null, statusCode) : null;
        // The status and the model travel on the exception; the model is null when the body could
        // not be read as one.
        throw new EnterpriseApiException(message, statusCode, errorModel, inner);
    }
}
