using System.Linq;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace AI.Enterprise.Configuration.Extensions.Documentation;

/// <summary>
///     Reduces the media types in the OpenAPI documentation of each API operation when a response lists both
///     "text/plain" and "application/json".
/// </summary>
/// <remarks>
///     When the "text/plain" schema has no type, or is an array or an object, the "text/plain" media type is removed.
///     Otherwise the "application/json" and "text/json" media types are removed and "text/plain" is kept.
///     <para><b>Usage:</b></para>
///     <example>
///         <code>
///             builder.Services.AddSwaggerGen(options =>
///             {
///                 options.OperationFilter&lt;RemoveTextContentOperationFilter&gt;();
///             });
///         </code>
///     </example>
/// </remarks>
internal sealed class RemoveTextContentOperationFilter : IOperationFilter
{
    /// <summary>
    /// Media type keys are matched exactly as written.
    /// </summary>
    private const string Text = "text/plain";
    private const string Json = "application/json";
    private const string Text_Json = "text/json";

    /// <summary>
    ///     Applies the filter to each API operation, removing either the "text/plain" media type or the JSON media types
    ///     from the content of responses that list both "text/plain" and "application/json".
    /// </summary>
    /// <param name="operation">The OpenAPI operation to be modified by the filter.</param>
    /// <param name="context">The context containing information about the API operation being filtered.</param>
    public void Apply(OpenApiOperation operation, OperationFilterContext context)
    {
        // Responses whose Value or Content is null yield null and are skipped below; removing keys
        // from a response's Content does not change operation.Responses, so the enumeration stays
        // valid.
        foreach (var response in operation.Responses.Select(response => response.Value?.Content))
            if (response != null
                && response.TryGetValue(Text, out var plain)
                && response.ContainsKey(Json))
            {
                if (CheckTextNotAllowed(plain))
                    response.Remove(Text);
                else
                {
                    // "text/json" goes together with "application/json" so that plain text is the
                    // only form left for scalar results.
                    response.Remove(Json);
                    response.Remove(Text_Json);
                }
            }
    }

    /// <summary>
    /// Schema.Type is null when no type is set, for example on a $ref schema, so referenced types
    /// are treated like objects and keep their JSON forms. Any scalar type such as "string",
    /// "integer" or "boolean" keeps "text/plain".
    /// </summary>
    private static bool CheckTextNotAllowed(OpenApiMediaType plain) => plain.Schema.Type == null || plain.Schema.Type == "array" || plain.Schema.Type == "object";
}
