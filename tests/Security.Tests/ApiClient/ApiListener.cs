using System.Collections.Concurrent;
using System.IdentityModel.Tokens.Jwt;
using System.Net;
using System.Net.Sockets;
using System.Security.Claims;
using System.Text;
using AI.Enterprise.API.Client.Authorization;
using AI.Enterprise.Security.Jwt;
using Microsoft.Extensions.Logging.Abstractions;
using Newtonsoft.Json;

namespace Security.Tests.ApiClient;

/// <summary>
/// A small HTTP server on 127.0.0.1 (a free port) that stands for the Enterprise server in the REST
/// client tests. Each request is recorded and answered by the route that matches its method, path
/// and query exactly ("GET api/x?y=1"); no route gives 404. A route that is not anonymous also
/// needs "Authorization: Bearer {Token}" while Token is set, else 401.
/// </summary>
public sealed class ApiListener : IDisposable
{
    private readonly HttpListener _listener = new();
    private readonly Dictionary<string, (Func<ApiRequest, ApiAnswer> Answer, bool Anonymous)> _routes = new();

    public ApiListener()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();

        Url = $"http://127.0.0.1:{port}/";
        _listener.Prefixes.Add(Url);
        _listener.Start();
        _ = Task.Run(ServeAsync);
    }

    public string Url { get; }

    public string Token { get; set; }

    public ConcurrentQueue<ApiRequest> Requests { get; } = new();

    public void On(string route, Func<ApiRequest, ApiAnswer> answer, bool anonymous = false) =>
        _routes[route] = (answer, anonymous);

    public void On(string route, object json) => On(route, _ => ApiAnswer.Json(json));

    /// <summary>
    /// The auth routes of a login by access token: sign-in with the Access-Token header, server
    /// time, and refresh with the refresh token; each gives a new JWT and makes it the Token.
    /// </summary>
    public void AddAccessTokenLogin(string accessToken, Guid subject)
    {
        const string refreshToken = "refresh-1";
        On("GET api/auth/signin?scopeType=CheckAccessByAccessToken", r => r.Headers["Access-Token"] == accessToken
            ? ApiAnswer.Json(new { accessToken = Token = Jwt(subject), refreshToken })
            : ApiAnswer.Status(401), anonymous: true);
        On("GET api/auth/currentTime", _ => ApiAnswer.Json(DateTime.UtcNow), anonymous: true);
        On("GET api/auth/refreshToken", r => r.Authorization == "Bearer " + refreshToken
            ? ApiAnswer.Json(new { accessToken = Token = Jwt(subject), refreshToken })
            : ApiAnswer.Status(401), anonymous: true);
    }

    /// <summary>
    /// The agent's login: a token provider signed in by access token, with the requests so far
    /// cleared.
    /// </summary>
    public async Task<TokenProviderByAccessToken> SignInAsync()
    {
        AddAccessTokenLogin("agent-token", Guid.NewGuid());
        var provider = new TokenProviderByAccessToken(new TokenReader(), NullLogger.Instance, Url, "agent-token");
        await provider.RefreshTokenAsync();
        Requests.Clear();
        return provider;
    }

    public static string Jwt(Guid subject, int minutes = 10) =>
        new JwtSecurityTokenHandler().WriteToken(new JwtSecurityToken(
            claims: new[] { new Claim("sub", subject.ToString()), new Claim("jti", Guid.NewGuid().ToString()) },
            expires: DateTime.UtcNow.AddMinutes(minutes)));

    public string[] Routes() => Requests.Select(x => x.Route).ToArray();

    private async Task ServeAsync()
    {
        while (_listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await _listener.GetContextAsync();
            }
            catch (Exception) when (!_listener.IsListening)
            {
                return;
            }

            try
            {
                await AnswerAsync(context);
            }
            catch (Exception)
            {
                // A client that went away, or a route that threw, ends that one request only.
                context.Response.Abort();
            }
        }
    }

    private async Task AnswerAsync(HttpListenerContext context)
    {
        using var body = new MemoryStream();
        await context.Request.InputStream.CopyToAsync(body);
        var request = new ApiRequest($"{context.Request.HttpMethod} {context.Request.RawUrl!.TrimStart('/')}",
            body.ToArray(), context.Request.Headers, context.Request.ContentType);
        Requests.Enqueue(request);

        var answer = !_routes.TryGetValue(request.Route, out var route)
            ? ApiAnswer.Status(404)
            : !route.Anonymous && Token != null && request.Authorization != "Bearer " + Token
                ? ApiAnswer.Status(401)
                : route.Answer(request);

        if (answer.Drop)
        {
            // Promises a body, sends part of it and closes the connection.
            context.Response.ContentLength64 = 64;
            await context.Response.OutputStream.WriteAsync(new byte[8]);
            await context.Response.OutputStream.FlushAsync();
            context.Response.Abort();
            return;
        }

        context.Response.StatusCode = answer.StatusCode;
        context.Response.ContentType = answer.ContentType;
        if (answer.FileName != null)
            context.Response.Headers["Content-Disposition"] = $"attachment; filename={answer.FileName}";
        await context.Response.OutputStream.WriteAsync(answer.Body);
        context.Response.Close();
    }

    public void Dispose() => _listener.Close();
}

public sealed record ApiRequest(string Route, byte[] Body, System.Collections.Specialized.NameValueCollection Headers, string ContentType)
{
    public string Authorization => Headers["Authorization"];

    public string Text => Encoding.UTF8.GetString(Body);

    public T Json<T>() => JsonConvert.DeserializeObject<T>(Text);
}

public sealed record ApiAnswer(int StatusCode, byte[] Body, string ContentType = "application/json", string FileName = null, bool Drop = false)
{
    public static ApiAnswer Json(object value, int statusCode = 200) =>
        new(statusCode, Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value)));

    public static ApiAnswer Status(int statusCode) => new(statusCode, Array.Empty<byte>());

    /// <summary>
    /// Closes the connection in the middle of the answer.
    /// </summary>
    public static ApiAnswer Dropped() => new(0, Array.Empty<byte>(), Drop: true);
}
