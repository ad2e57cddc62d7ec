/*
 * Registers the Swagger middleware. The aggregated setup serves API documents as YAML under
 * swagger/{documentName}/swagger.yaml with paths, operations and schemas sorted before
 * serialization, serves the notifications document under a separate YAML route without that
 * sorting, and mounts a UI listing the current, previous and notifications documents.
 * UseBaseSwagger instead serves a service's own swagger.json under its API name, the form the
 * aggregator downloads.
 */
using AI.Enterprise.Configuration.Extensions.Documentation.Filters;
using AI.Enterprise.Configuration.Providers;
using Messages;
using Microsoft.AspNetCore.Builder;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.Swagger;

namespace AI.Enterprise.Configuration.Extensions.Documentation;

public static class SwaggerServiceCollectionExtensions
{
    /// <summary>
    /// Internal because SwaggerAggregator.BuildUri requests this same file name from each service.
    /// </summary>
    internal const string SwaggerInnerFileName = "swagger.json";

    private const string SwaggerRouteName = "swagger";

    private const string SwaggerYamlFileName = "swagger.yaml";
    private const string SwaggerNotificationsYamlFileName = "notifications.yaml";
    
    public static IApplicationBuilder UseAggregatedSwagger(this IApplicationBuilder app)
    {
        app.UsePublicSwagger();

        return app;
    }

    private static void UsePublicSwagger(this IApplicationBuilder app)
    {
        app.UseSwagger(c =>
        {
            c.RouteTemplate = "swagger/{documentName}/" + SwaggerYamlFileName;

            // The filter mutates the document it is handed just before it is written out.
            c.PreSerializeFilters.Add((swaggerDoc, _) => SortSwaggerItems(swaggerDoc));
        });

        // Requests ending in notifications.yaml match only this route, which has no sort filter,
        // so the schema order from PrepareNotificationsDocument survives.
        app.UseSwagger(c =>
        {
            c.RouteTemplate = "swagger/{documentName}/" + SwaggerNotificationsYamlFileName;
        });

        app.UseSwaggerUI(c =>
        {
            c.RoutePrefix = SwaggerRouteName;

            c.EnableFilter();

            // UI lists the current and previous API documents plus notifications; endpoint paths
            // are relative to the "swagger" prefix.
            var currentName = DocumentationConstants.GetDocumentName(ApiVersions.CurrentVersionNumber);
            var previousName = DocumentationConstants.GetDocumentName(ApiVersions.PreviousVersionNumber);

            c.SwaggerEndpoint(currentName + "/" + SwaggerYamlFileName, DocumentationConstants.GetTitle(currentName));

            c.SwaggerEndpoint(previousName + "/" + SwaggerYamlFileName, DocumentationConstants.GetTitle(previousName));

            c.SwaggerEndpoint("notifications/" + SwaggerNotificationsYamlFileName, "Notifications");
        });
    }

    private static void UsePrivateSwagger(this IApplicationBuilder app)
    {
        app.UseSwagger(c =>
        {
            // Gives private/swagger/{documentName}/swagger.yaml.
            c.RouteTemplate = $"private/{SwaggerRouteName}" +"/{documentName}/" + SwaggerYamlFileName;
            c.PreSerializeFilters.Add((swaggerDoc, _) => SortSwaggerItems(swaggerDoc));
        });

        app.UseSwaggerUI(c =>
        {
            c.RoutePrefix = $"private/{SwaggerRouteName}";

            c.SwaggerEndpoint($"private/{SwaggerYamlFileName}", DocumentationConstants.GetTitle("private"));

            c.EnableFilter();
        });
    }

    private static void SortSwaggerItems(OpenApiDocument swaggerDoc)
    {
        // sort paths by the first tag of their first operation
        var newPaths = new OpenApiPaths();
        if (swaggerDoc.Paths is not null)
        {
            // Paths are ordered by the name of the first tag on their first operation, which
            // groups endpoints by tag.
            foreach (var path in swaggerDoc.Paths.OrderBy(x => x.Value.Operations.Values.First().Tags.First().Name))
            {
                // Operations within a path sort by their OperationType name, e.g. Delete, Get,
                // Post, Put.
                path.Value.Operations = path.Value.Operations
                                            .OrderBy(x => x.Key.ToString())
                                            .ToDictionary(x => x.Key, y => y.Value);
                newPaths.Add(path.Key, path.Value);
            }

            swaggerDoc.Paths = newPaths;
        }

        // sort schemas by name
        if (swaggerDoc.Components?.Schemas != null)
        {
            swaggerDoc.Components.Schemas = swaggerDoc.Components.Schemas
                                                      .OrderBy(x => x.Key)
                                                      .ToDictionary(x => x.Key, x => x.Value);
        }
    }

    public static IApplicationBuilder UseBaseSwagger(this IApplicationBuilder app, IConfigurator configurator)
    {
        return app.UseSwagger(c =>
        {
            // Double braces keep a literal {documentName} placeholder in the interpolated string,
            // e.g. API name s gives s/swagger/{documentName}/swagger.json.
            c.RouteTemplate = $"{configurator.GetApiName()}/{SwaggerRouteName}/{{documentName}}/{SwaggerInnerFileName}";
        });
    }
}
