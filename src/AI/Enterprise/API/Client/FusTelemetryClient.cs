/*
 * Pushes any object as JSON telemetry to the server's /telemetry/v1/push/ endpoint. Unlike the
 * other clients, it receives a ready-made authorization provider and builds its HttpRequestMessage
 * by hand. The request carries the provider's headers plus telemetry headers naming the object's
 * type, a fresh UUID and a SHA-256 hash of the exact JSON sent.
 */
using System.Net.Http.Json;
using System.Security.Cryptography;
using System.Text;
using AI.Enterprise.API.Client.Authorization.Abstract;
using AI.Enterprise.API.Client.Base;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using AI.Enterprise.API.Client.Helpers;

namespace AI.Enterprise.API.Client;

public class FusTelemetryClient : BaseApiHttpClient
{
    public FusTelemetryClient(IAuthorizationProvider authProvider, ILogger logger)
        : base(authProvider, logger)
    {
        InitializeHttpClient(AuthProvider);
    }

    public async Task SendTelemetryAsync<T>(T telemetryObject, CancellationToken cancellationToken = default)
    {
        // The JSON is serialized once and reused for both the hash header and the UTF-8 body, so
        // the hash matches the bytes that are sent.
        string json = JsonConvert.SerializeObject(telemetryObject);

        // Create the request with correct headers (TELEMETRY HEADER SETUP)
        var request = new HttpRequestMessage(HttpMethod.Post, $"/telemetry/v1/push/")
            .SetHttpHeadersByAuthProvider(AuthProvider)
            .SetCustomHttpHeader("TelemetryType", "ApplicationInspector")
            .SetCustomHttpHeader("TelemetryKey", typeof(T).Name)
            .SetCustomHttpHeader("TelemetryUUID", Guid.NewGuid().ToString())
            .SetCustomHttpHeader("TelemetryHash", GetSha256Hash(json)); // Hash of the JSON content

        request.Content = new StringContent(json, Encoding.UTF8, "application/json");

        // Send the request and throw if unsuccessful
        var response = await HttpClient.SendAsync(request, cancellationToken);
        await response.ThrowOnResponseFailureAsync();
    }

    private static string GetSha256Hash(string value)
    {
        // Each call creates its own SHA256 instance, which the using block disposes, so the static
        // method shares no hashing state between calls.
        using (SHA256 sha256 = SHA256.Create())
        {
            byte[] bytes = sha256.ComputeHash(Encoding.UTF8.GetBytes(value));
            // Each byte becomes two lowercase hex digits, so the result is always 64 characters
            // long. For example, byte 10 gives "0a" and byte 255 gives "ff".
            return string.Join("", bytes.Select(c => c.ToString("x2")));
        }
    }
}
