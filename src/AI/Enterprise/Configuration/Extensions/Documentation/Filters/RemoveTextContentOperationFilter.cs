/*
 * Drops duplicate response media types: where a response lists both text/plain and
 * application/json, either the plain form or the JSON forms are kept, depending on the plain
 * schema's type.
 */
using Swashbuckle.AspNetCore.SwaggerGen;
using Microsoft.OpenApi.Models;
using Utilities.Common.Extensions;

namespace AI.Enterprise.Configuration.Extensions.Documentation.Filters;

internal sealed class RemoveTextContentOperationFilter: IOperationFilter
{
    public void Apply(OpenApiOperation operation, OperationFilterContext context)
    {
        if (operation.Responses is null || operation.Responses.IsNullOrEmpty())
        {
            return;
        }

        foreach(var contents in operation.Responses.Select(response => response.Value?.Content))
        {
            if (contents is not null && contents.TryGetValue("text/plain", out var plain) && contents.ContainsKey("application/json"))
            {
                if (CheckTextNotAllowed(plain))
                {
                    contents.Remove("text/plain");
                }
                else
                {
                    contents.Remove("application/json");
                    contents.Remove("text/json");
                }
            }
        }
    }

    /// <summary>
    /// True for untyped, array or object schemas; e.g. an object schema loses text/plain, while a
    /// string schema loses application/json and text/json.
    /// </summary>
    private static bool CheckTextNotAllowed(OpenApiMediaType plain) =>
        plain.Schema.Type is null ||
        plain.Schema.Type == "array" ||
        plain.Schema.Type == "object";
}
