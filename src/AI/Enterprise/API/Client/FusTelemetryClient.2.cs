/*
 * Posts any object as JSON telemetry to a fixed push route. Each request carries headers that name
 * the payload type, give it a fresh id and hold a SHA-256 digest of the exact JSON sent.
 */
using System.Security.Cryptography;
using System.Text;
using AI.Enterprise.API.Client.Authorization.Abstract;
using AI.Enterprise.API.Client.Base;
using AI.Enterprise.API.Client.Helpers;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace AI.Enterprise.API.Client;

public class FusTelemetryClient : BaseApiHttpClient
{
    public FusTelemetryClient(
        IAuthorizationProvider? authProvider,
        ILogger logger)
        : base(authProvider, logger)
    {
        InitializeHttpClient(AuthProvider);
    }

    public async Task SendTelemetryAsync<T>(T telemetryObject, CancellationToken cancellationToken = default)
    {
        var data = JsonConvert.SerializeObject(telemetryObject);
            
        // The leading slash makes the path resolve from the host root of any BaseAddress.
        // TelemetryKey uses typeof(T), the compile-time type argument, so a value passed as object
        // is keyed Object whatever its runtime type.
        var request = new HttpRequestMessage(HttpMethod.Post,
                "/telemetry/v1/push/")
            .SetHttpHeadersByAuthProvider(AuthProvider)
            .SetCustomHttpHeader("TelemetryType", "ApplicationInspector")
            .SetCustomHttpHeader("TelemetryKey", typeof(T).Name)
            .SetCustomHttpHeader("TelemetryUUID", Guid.NewGuid().ToString())
            .SetCustomHttpHeader("TelemetryHash", GetSha256Hash(data));
            
        request.Content = new StringContent(data, Encoding.UTF8, "application/json");
            
        var response = await HttpClient.SendAsync(request, cancellationToken);
        await response.ThrowOnResponseFailureAsync();
    }
        
    /// <summary>
    /// Returns 64 lowercase hex characters: 32 digest bytes, each written with x2, so byte 10
    /// becomes 0a. Hashing the same UTF-8 string used for the body keeps the header matched to the
    /// content.
    /// </summary>
    private static string GetSha256Hash(string value)
    {
        using var algorithm = SHA256.Create();
        var hash_bytes = algorithm.ComputeHash(Encoding.UTF8.GetBytes(value));
        // Convert byte array to a string   
        return string.Join("", hash_bytes.Select(c => c.ToString("x2")));
    }
}
