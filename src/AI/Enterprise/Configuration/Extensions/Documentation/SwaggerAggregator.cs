/*
 * Builds the API documents shown to clients by fetching swagger.json from each configured service
 * over HTTP and merging them. GetSwagger checks the memory cache first; on a miss it picks routes
 * by document name, downloads them in parallel, merges the JSON, overwrites the info block, parses
 * the result into an OpenApiDocument and caches it. The notifications document comes from the
 * single notifications route instead of a merge. Failed downloads are logged and dropped, so a
 * merge uses whichever services answered.
 */
using System.Net.Http;
using System.Text;
using AI.Enterprise.Configuration.Extensions.Documentation;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Newtonsoft.Json.Linq;
using Swashbuckle.AspNetCore.Swagger;
using Utilities.Common.Extensions;

namespace AI.Enterprise.Configuration.Extensions.Documentation;

public class SwaggerAggregator : ISwaggerProvider
{
    private const string CacheKey = "apiDocument_";

    private readonly IMemoryCache _memoryCache;
    private readonly IHttpClientFactory _httpClientFactory;
    private readonly IOptions<ServicesDocumentationOption> _docRoutesOptions;
    private readonly ILogger<SwaggerAggregator> _logger;
    /// <summary>
    /// Shared by every entry: an entry expires after four hours without a read, so documents that
    /// keep being requested are not refetched.
    /// </summary>
    private readonly MemoryCacheEntryOptions _cacheEntryOptions = new MemoryCacheEntryOptions().SetSlidingExpiration(TimeSpan.FromHours(4));

    public SwaggerAggregator(
        IMemoryCache memoryCache,
        IHttpClientFactory httpClientFactory,
        IOptions<ServicesDocumentationOption> docRoutesOptions, ILogger<SwaggerAggregator> logger)
    {
        _memoryCache = memoryCache;
        _httpClientFactory = httpClientFactory;
        _docRoutesOptions = docRoutesOptions;
        _logger = logger;
    }

    public Microsoft.OpenApi.Models.OpenApiDocument GetSwagger(string documentName, string host = null, string basePath = null)
    {
        string cacheKey = CacheKey + documentName;

        var isSwaggerExist = _memoryCache.TryGetValue(cacheKey, out Microsoft.OpenApi.Models.OpenApiDocument document);

        if (!isSwaggerExist)
        {
            JObject? mergedDoc = null;

            if (documentName == "notifications")
            {
                string questionSettingsService = ServiceType.notificationsService.ToString();
                var doc = _docRoutesOptions?.Value.Routes?.FirstOrDefault(x => x.EnterpriseServiceName == questionSettingsService);
                if (doc != null)
                {
                    mergedDoc = GetSwaggerJsonAsync(doc, documentName).GetAwaiter().GetResult();
                }
            }
            else
            {
                // Null results stand for failed services and are filtered out before merging.
                var objs = Task.WhenAll(CreateGetSwaggerJsonTasks(documentName))
                               .GetAwaiter()
                               .GetResult()
                               .Where(x => x != null)
                               .ToArray();

                mergedDoc = MergeJsons(objs, documentName);
            }

            // Nothing is cached when every fetch failed, so the next call tries again; document is
            // then null and returned as such.
            if (mergedDoc != null)
            {
                document = ConvertJsonToOpenApiDocument(mergedDoc, documentName);
                _memoryCache.Set(cacheKey, document, _cacheEntryOptions);
            }
        }

        // Runs on cache hits too, reordering the cached document's schemas in place on each call.
        if (documentName == "notifications")
        {
            PrepareNotificationsDocument(document);
        }

        return document;
    }

    /// <summary>
    /// Selects public or private routes by document name, always excluding the notifications
    /// service; ToList starts every download at once before WhenAll awaits them.
    /// </summary>
    private IEnumerable<Task<JObject?>> CreateGetSwaggerJsonTasks(string documentName)
    {
        bool isPrivateDocument = DocumentationConstants.IsPrivateApiDocument(documentName);
        var swaggerRoutes = _docRoutesOptions?.Value.Routes?.Where(x => x.EnterpriseServiceName != ServiceType.notificationsService.ToString() 
                                                                   && (!isPrivateDocument ? x.IsSwaggerRoute : x.IsPrivateSwaggerRoute))
                                                          .ToArray() ?? Array.Empty<ServiceDocumentationRoute>();

        return swaggerRoutes.Select(service => GetSwaggerJsonAsync(service, documentName)).ToList();
    }

    /// <summary>
    /// Any exception, from building the URI, the request or JSON parsing, becomes null so one
    /// failing service does not fail the whole document.
    /// </summary>
    private async Task<JObject?> GetSwaggerJsonAsync(ServiceDocumentationRoute serviceRoute, string documentName)
    {
        _logger.LogInformation("Request swagger document from service {} and document {}", serviceRoute.EnterpriseServiceName, documentName);
        using var client = _httpClientFactory.CreateClient();
        try
        {
            var uri = BuildUri(serviceRoute, documentName);
            _logger.LogTrace("Get swagger json for service {} by {}.", serviceRoute.EnterpriseServiceName, uri);
            return JObject.Parse(await client.GetStringAsync(uri));
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error get swagger json for service {}.", serviceRoute.EnterpriseServiceName);
            return null;
        }
    }

    private static string BuildUri(ServiceDocumentationRoute serviceRoute, string documentName) => $"http://{serviceRoute.Host}:{serviceRoute.Port}/{serviceRoute.EnterpriseServiceName}/swagger/{documentName}/{SwaggerServiceCollectionExtensions.SwaggerInnerFileName}";

    private static JObject? MergeJsons(IReadOnlyCollection<JObject> objs, string documentName)
    {
        if (objs.IsNullOrEmpty())
        {
            return null;
        }

        JObject v1 = new();

        foreach (var obj in objs)
        {
            // Objects combine key by key, so paths and schemas from all services accumulate;
            // arrays merge item by item by index, and a later service's scalar at the same key
            // replaces an earlier one.
            v1.Merge(obj, new JsonMergeSettings()
            {
                MergeArrayHandling = MergeArrayHandling.Merge
            });
        }

        // The merged info holds whichever service's values came last, so title, version and
        // description are replaced with values for this document name.
        if (v1.TryGetValue("info", out var value))
        {
            value["title"] = DocumentationConstants.GetTitle(documentName);
            value["version"] = DocumentationConstants.GetVersionNumber(documentName);
            value["description"] = DocumentationConstants.GetDescription(documentName);
        }

        return v1;
    }

    /// <summary>
    /// A null input yields a bare document with only version and title; otherwise the JSON is
    /// written to a UTF-8 stream and read back by the OpenAPI reader, whose diagnostics are
    /// discarded.
    /// </summary>
    private Microsoft.OpenApi.Models.OpenApiDocument? ConvertJsonToOpenApiDocument(JObject? obj, string documentName)
    {
        _logger.LogDebug("Convert json document {} to openApi: {}", documentName, obj?.ToString());
        if (obj is null)
        {
            return new Microsoft.OpenApi.Models.OpenApiDocument()
            {
                Info = new Microsoft.OpenApi.Models.OpenApiInfo
                {
                    Version = DocumentationConstants.GetVersionNumber(documentName),
                    Title = DocumentationConstants.GetTitle(documentName)
                }
            };
        }

        var openApiReader = new Microsoft.OpenApi.Readers.OpenApiStreamReader();
        Stream stream = obj.ToStream(Encoding.UTF8);
        return openApiReader.Read(stream, out _);
    }

    /// <summary>
    /// Reorders component schemas: those with a description first, then those without, each group
    /// sorted by key, by filling a new dictionary in that order.
    /// </summary>
    private static void PrepareNotificationsDocument(Microsoft.OpenApi.Models.OpenApiDocument doc)
    {
        if (doc is null)
        {
            return;
        }

        var schema = doc.Components.Schemas
                        .Where(x => !string.IsNullOrWhiteSpace(x.Value.Description))
                        .OrderBy(x => x.Key)
                        .ToDictionary(msg => msg.Key, msg => msg.Value);

        var withoutDescription = doc.Components.Schemas
                                    .Where(x => string.IsNullOrWhiteSpace(x.Value.Description))
                                    .OrderBy(x => x.Key);
        
        foreach (var item in withoutDescription)
        {
            schema.Add(item.Key, item.Value);
        }

        doc.Components.Schemas = schema;
    }
}
