using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using AI.Enterprise.API.Client.Authorization.Abstract;
using AI.Enterprise.API.Client.Helpers;
using Messages.DataContracts;

namespace AI.Enterprise.API.Client.Authorization;

/// <summary>
/// Provides basic authorization for REST requests using FUS hashes
/// </summary>
public class FusAuthorizationProvider: IAuthorizationProvider
{
    /// <summary>
    /// Required; a null value throws in the constructor.
    /// </summary>
    private readonly FusConnectParams _connectParams;

    /// <summary>
    /// Stays null when Host is empty or not an absolute URI, so callers must handle a missing base
    /// address.
    /// </summary>
    public Uri ApiUri { get; }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="connectParams">Connection parameters</param>
    public FusAuthorizationProvider(FusConnectParams connectParams)
    {
        _connectParams = connectParams ?? throw new ArgumentNullException(nameof(connectParams));
        // A host that does not parse is skipped silently, not thrown.
        if (!string.IsNullOrEmpty(_connectParams.Host) && Uri.TryCreate(_connectParams.Host, UriKind.Absolute, out Uri uri))
        {
            ApiUri = uri;
        }
    }

    /// <summary>
    /// Set http header request with the given data format
    /// </summary>
    /// <param name="httpRequestMessage">Http Request message</param>
    /// <param name="dataFormatType">Data format of request</param>
    public void SetHttpHeaders(HttpRequestMessage httpRequestMessage, DataType dataFormatType = DataType.Json)
    {
        // The same header is produced on every call, because the credentials never change.
        httpRequestMessage.Headers.Authorization = new AuthenticationHeaderValue("FlusBasicHash", ComputeFlusBasicHash());
        HttpClientHelper.SetHttpHeaderDataFormat(httpRequestMessage, dataFormatType);
    }

    /// <inheritdoc />
    public void SetHttpHeaders(HttpRequestMessage httpRequestMessage)
    {
        SetHttpHeaders(httpRequestMessage, DataType.Json);
    }

    /// <summary>
    /// Computes FLUS authorization header Authorization header
    /// </summary>
    /// <returns>Basic authorization header</returns>
    private string ComputeFlusBasicHash()
    {
        // The values are inserted raw without JSON escaping, so a quote in either value would
        // break the JSON.
        var flusBasicJsonString = $"" +
                              $"{{ " +
                                  $"\"instance_id\": \"{_connectParams.InstanceId}\", " +
                                  $"\"dongle_type\": \"basic_hash\", " +
                                  $"\"hash\": \"{_connectParams.FlusLicenseHash}\" " +
                              $"}}";

        Encoding utf8 = Encoding.UTF8;
        // Base64 of the UTF-8 JSON; for example, 3 bytes encode as 4 characters.
        return Convert.ToBase64String(utf8.GetBytes(flusBasicJsonString));
    }

    /// <inheritdoc />
    public void SetHttpHandlerOptions(HttpClientHandler handler)
    {
    }

    /// <summary>
    /// Overload outside the interface; it behaves the same as the interface version.
    /// </summary>
    public Task RefreshAuthorizationAsync(CancellationToken cancellationToken)
    {
        // No need to refresh auth, always the same credentials
        return Task.CompletedTask;
    }

    /// <inheritdoc />
    public Task RefreshAuthorizationAsync(bool force = false, CancellationToken cancellationToken = default)
    {
        // No need to refresh auth, always the same credentials
        return Task.CompletedTask;
    }

    /// <summary>
    /// Intentionally no-op; this provider adds nothing to WebSocket connections.
    /// </summary>
    public void SetClientWebSocketOptions(ClientWebSocketOptions options)
    {
    }
}
