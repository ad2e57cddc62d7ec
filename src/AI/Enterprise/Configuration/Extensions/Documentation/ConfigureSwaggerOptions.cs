/*
 * Sets up Swagger generation. It registers operation and schema filters and decides which API
 * actions belong in which document. It creates one document per discovered API version, adds a
 * bearer JWT scheme required on all operations, loads XML comment files and finally runs
 * caller-supplied option actions. Only the document names "private", "v12" and "v11" from
 * DocumentationConstants select any actions; two regex helpers split actions by whether their
 * relative path carries an explicit "api/v<number>/" prefix.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ApiExplorer;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Asp.Versioning.ApiExplorer;
using AI.Enterprise.Configuration.Extensions.Documentation.Filters;
using AI.Common.PathUtils;
using System;
using static AI.Enterprise.Configuration.Extensions.Documentation.DocumentationConstants;

namespace AI.Enterprise.Configuration.Extensions.Documentation;

public class ConfigureSwaggerOptions : IConfigureNamedOptions<SwaggerGenOptions>
{
    private readonly IApiVersionDescriptionProvider _provider;
    private readonly SwaggerOptions _swaggerOptions;

    /// <summary>
    /// Matches paths starting with "api/v&lt;digits&gt;/" and captures the "v&lt;digits&gt;" part:
    /// "api/v11/auth" captures "v11", while "api/auth" does not match.
    /// </summary>
    private static readonly Regex _versionApiRouteRegex = new("^api\\/(v\\d+)\\/.*", RegexOptions.Compiled);

    public ConfigureSwaggerOptions(IApiVersionDescriptionProvider provider, SwaggerOptions swaggerOptions)
    {
        _provider = provider;
        _swaggerOptions = swaggerOptions;
    }

    public void Configure(SwaggerGenOptions options)
    {
        options.OperationFilter<UnauthorizedResponsesOperationFilter>();
        options.OperationFilter<RemoveTextContentOperationFilter>();
        options.OperationFilter<ResponsesOperationSortingFilter>();
        options.OperationFilter<IgnoreParameterOperationFilter>();
        options.SchemaFilter<IgnoreEnumValueSchemaFilter>();

        //Позволяет различным HTML страницам реализующим разные версии API отображать соответствующие части документации
        //Нужно для того, чтобы вывести доступные по версиям API конечные точки со ссылкой на настоящую страницу, на «прошлую» страницу и на внутренние методы
        options.DocInclusionPredicate((version, apiDescription) =>
        {
            // Actions in the private group are kept out of every document except "private".
            if (version != PrivateGroupName && apiDescription.GroupName == PrivateGroupName) return false;
            // This does not check the group name, so any version 12 action reached without a
            // version prefix in its path appears in the private document as well.
            bool isPrivate = version == PrivateGroupName && IsCurrentVersionApiRoute(apiDescription) && !IsVersionApiRoute(apiDescription);
            // "v12" takes the same unprefixed version 12 actions, minus private-group ones removed
            // above.
            bool isCurrent = version == DocumentationConstants.GetDocumentName("12") && IsCurrentVersionApiRoute(apiDescription) && !IsVersionApiRoute(apiDescription);
            // "v11" takes actions by path alone, whatever their declared version: "api/v11/auth"
            // is included, but "api/v12/auth" and "api/auth" are not.
            bool isPrevious = version == DocumentationConstants.GetDocumentName("11") && IsVersionApiRoute(apiDescription, version);
            // Any other document name, such as one for another version group, receives no actions.
            return isPrivate || isCurrent || isPrevious;
        });

        // Add Swagger docs for each API version
        foreach (var description in _provider.ApiVersionDescriptions)
        {
            // Skipping names already present keeps SwaggerDoc from failing on a duplicate key if
            // Configure runs more than once on the same options.
            if (!options.SwaggerGeneratorOptions.SwaggerDocs.ContainsKey(description.GroupName))
                options.SwaggerDoc(description.GroupName, CreateVersionInfo(description));
        }

        // As an ApiKey scheme on the Authorization header, the UI sends the field text unchanged,
        // so the user must type the "Bearer " prefix, as the description says.
        options.AddSecurityDefinition("Bearer", new OpenApiSecurityScheme
        {
            In = ParameterLocation.Header,
            Description = "Please insert JWT with Bearer into field",
            Name = "Authorization",
            Type = SecuritySchemeType.ApiKey,
            Scheme = "bearer"
        });
        // References the scheme above by its id "Bearer"; the empty scope list makes it apply to
        // every operation.
        options.AddSecurityRequirement(new OpenApiSecurityRequirement
    {
        {
            new OpenApiSecurityScheme
            {
                Reference = new OpenApiReference
                {
                    Type = ReferenceType.SecurityScheme,
                    Id = "Bearer"
                }
            },
            new List<string>()
        }
    });

        // Подключение XML-комментариев
        options.IgnoreObsoleteActions();
        options.IgnoreObsoleteProperties();
        if (_swaggerOptions?.XmlCommentFiles?.Any() == true)
        {
            foreach (string xmlCommentFileName in _swaggerOptions.XmlCommentFiles)
            {
                if (!string.IsNullOrEmpty(xmlCommentFileName))
                {
                    // File names are resolved against the application base directory; empty
                    // entries are skipped.
                    SystemPath xmlCommentsFile = SystemPathTools.AsPath(AppContext.BaseDirectory).Append(xmlCommentFileName);
                    options.IncludeXmlComments(xmlCommentsFile.ToString(), false);
                }
            }
        }

        if (_swaggerOptions?.OptionsActions != null)
        {
            foreach (Action<SwaggerGenOptions> optionsAction in _swaggerOptions.OptionsActions)
            {
                // These run last, so they can override anything set above; null entries are
                // skipped.
                optionsAction?.Invoke(options);
            }
        }
    }

    /// <summary>
    /// The name is ignored, so every named instance gets the same configuration.
    /// </summary>
    public void Configure(string name, SwaggerGenOptions options) => Configure(options);

    /// <summary>
    /// Проверка на то, что метод доступен явно по пути api/v{version}/.{method}. Например, api/v11/auth
    /// </summary>
    /// <param name="apiDescription">Иинформация об API-маршруте</param>
    /// <param name="version">Версия API</param>
    /// <returns></returns>
    private static bool IsVersionApiRoute(ApiDescription apiDescription, string? version = null)
    {
        // A null description or blank path counts as not versioned.
        if (string.IsNullOrWhiteSpace(apiDescription?.RelativePath))
            return false;

        var regexMatch = _versionApiRouteRegex.Match(apiDescription.RelativePath);
        if (!regexMatch.Success)
            return false;

        if (version == null)
            return true;

        // The captured text includes the "v", so the document name "v11" is compared as-is.
        return regexMatch.Groups[1].Value == version;
    }

    /// <summary>
    /// Проверка на то, что метод для текущей версии API
    /// </summary>
    /// <param name="apiDescription">Информация об API-маршруте</param>
    /// <returns></returns>
    private static bool IsCurrentVersionApiRoute(ApiDescription apiDescription)
    {
        // Compares the action's declared version by its string form against "12"; actions without
        // a version are never current.
        return apiDescription.GetProperty<Asp.Versioning.ApiVersion>()?.ToString() == "12";
    }

    private static OpenApiInfo CreateVersionInfo(Asp.Versioning.ApiExplorer.ApiVersionDescription description)
    {
        // Only Version is set; the title and description come from elsewhere.
        var info = new OpenApiInfo
        {
            Version = description.ApiVersion.ToString()
        };

        if (description.IsDeprecated)
        {
            // Description starts as null, so the result is " deprecated API." with its leading
            // space.
            info.Description += " deprecated API.";
        }
        return info;
    }
}
