/*
 * Hosts the sample controllers in a real web app on a free loopback port and fetches the Swagger
 * document for each API version. It checks what the configured Swagger options and filters add or
 * remove. It then merges the v12 document through SwaggerAggregator, pointed at the same host and
 * port. ItemKind, ItemModel and the two controllers exist only to feed the filters: an ignored
 * enum value, a hidden query parameter, an anonymous action and a second API version.
 */
using AI.Enterprise.Configuration.Providers;
using AI.Enterprise.Configuration.Extensions.Documentation;
using AI.Enterprise.Configuration.Extensions.Documentation.Attributes;
using Asp.Versioning;
using Messages.DataContracts.SwaggerDocumentationAttributes;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using Newtonsoft.Json.Linq;
using Swashbuckle.AspNetCore.SwaggerGen;
using Xunit;

namespace Security.Tests.Configuration;

public enum ItemKind
{
    Plain,
    /// <summary>
    /// Marked so it is missing from the schema's enum list checked at 276.
    /// </summary>
    [IgnoreEnumValue] Internal,
    Special
}

public class ItemModel
{
    public ItemKind Kind { get; set; }
}

[ApiController]
[ApiVersion("12")]
[Route("items")]
public class ItemsController : ControllerBase
{
    /// <summary>
    /// The 404 and 200 responses are declared out of order. The document lists them sorted, with
    /// 401 inserted.
    /// </summary>
    [HttpGet("{id}")]
    [ProducesResponseType(typeof(ItemModel), 404)]
    [ProducesResponseType(typeof(ItemModel), 200)]
    public ItemModel Get(int id, [FromQuery][SwaggerIgnoreParameter] string trace) => new();

    /// <summary>
    /// Anonymous, so the document gives this action no 401 response.
    /// </summary>
    [AllowAnonymous]
    [HttpGet("count")]
    public int Count() => 0;
}

/// <summary>
/// Version 11 only. Its route appears in the v11 document and not in v12.
/// </summary>
[ApiController]
[ApiVersion("11")]
[Route("api/v11/items")]
public class OldItemsController : ControllerBase
{
    [HttpGet]
    public ItemModel Get() => new();
}

/// <summary>
/// A small API on 127.0.0.1 documented with 004's Swagger options and filters, served the way a service serves its
/// document (UseBaseSwagger) and merged from there by the documentation service's SwaggerAggregator.
/// </summary>
public class SwaggerTests
{
    [Fact]
    public async Task DocumentsShowTheFilteredApiAndAreAggregated()
    {
        var builder = WebApplication.CreateBuilder();
        // Port 0 lets the server choose. The real port is read back at 264 after start.
        builder.WebHost.UseUrls("http://127.0.0.1:0");
        builder.Logging.ClearProviders();
        // ApiName "backend" is the path prefix of the documents fetched at 267 and 278.
        builder.Configuration.AddInMemoryCollection(new Dictionary<string, string> { ["ApiName"] = "backend" });
        builder.Services.AddControllers().AddApplicationPart(typeof(ItemsController).Assembly);
        // Groups are named "v" plus the version, giving v11 and v12, which are the names in the
        // document URLs.
        builder.Services.AddApiVersioning().AddMvc().AddApiExplorer(x => x.GroupNameFormat = "'v'V");
        // An empty XmlCommentFiles gives ConfigureSwaggerOptions no XML files to read.
        builder.Services.AddSingleton(new SwaggerOptions { XmlCommentFiles = Array.Empty<string>() });
        builder.Services.AddTransient<IConfigureOptions<SwaggerGenOptions>, ConfigureSwaggerOptions>();
        builder.Services.AddSwaggerGen();
        builder.Services.AddHttpClient();
        await using var app = builder.Build();
        app.MapControllers();
        app.UseBaseSwagger(app.Configuration.GetConfigurator());
        await app.StartAsync();
        var port = new Uri(app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First()).Port;

        using var http = new HttpClient();
        var current = JObject.Parse(await http.GetStringAsync($"http://127.0.0.1:{port}/backend/swagger/v12/swagger.json"));
        var get = current["paths"]["/items/{id}"]["get"];
        // The trace query parameter is removed, and versioning adds api-version after id.
        Assert.Equal(new[] { "id", "api-version" }, get["parameters"].Select(x => (string)x["name"]));
        // 401 appears because the action is not anonymous. Status codes come out in ascending
        // order.
        Assert.Equal(new[] { "200", "401", "404" }, ((JObject)get["responses"]).Properties().Select(x => x.Name));
        var count = current["paths"]["/items/count"]["get"];
        Assert.Null(count["responses"]["401"]);
        // A model is offered as JSON only, a plain value as text only.
        Assert.Equal(new[] { "application/json", "text/json" }, ((JObject)get["responses"]["200"]["content"]).Properties().Select(x => x.Name));
        Assert.Equal(new[] { "text/plain" }, ((JObject)count["responses"]["200"]["content"]).Properties().Select(x => x.Name));
        Assert.Equal(new[] { "Plain", "Special" }, current["components"]["schemas"]["ItemKind"]["enum"].Select(x => (string)x));
        // The v11 route is left out of the v12 document.
        Assert.Null(current["paths"]["/api/v11/items"]);
        var previous = JObject.Parse(await http.GetStringAsync($"http://127.0.0.1:{port}/backend/swagger/v11/swagger.json"));
        Assert.Equal(new[] { "/api/v11/items" }, ((JObject)previous["paths"]).Properties().Select(x => x.Name));

        // The route marks the backend as a Swagger source at the test server's port, so the
        // aggregator fetches the live document. The cache starts empty.
        var aggregator = new SwaggerAggregator(new MemoryCache(new MemoryCacheOptions()), app.Services.GetRequiredService<IHttpClientFactory>(),
            Options.Create(new ServicesDocumentationOption
            {
                Routes = new[] { new ServiceDocumentationRoute { EnterpriseServiceName = "backend", Host = "127.0.0.1", Port = port, IsSwaggerRoute = true } }
            }), NullLogger<SwaggerAggregator>.Instance);
        // Merging produces a document titled after the requested version that still contains the
        // backend's paths.
        var merged = aggregator.GetSwagger("v12");
        Assert.Equal("Current API v12", merged.Info.Title);
        Assert.Contains("/items/{id}", merged.Paths.Keys);

        // Stopped explicitly before the await using disposes the app.
        await app.StopAsync();
    }
}
