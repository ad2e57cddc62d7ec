/*
 * Strips from each generated operation the parameters whose API description carries
 * SwaggerIgnoreParameterAttribute. The API explorer's parameter descriptions are checked for the
 * attribute first, then OpenAPI parameters with the same name are found and removed.
 */
using AI.Enterprise.Configuration.Extensions.Documentation.Attributes;
using AI.Enterprise.Configuration.Extensions.Documentation.Filters;
using Microsoft.AspNetCore.Mvc.ApiExplorer;
using Microsoft.AspNetCore.Mvc.ModelBinding.Metadata;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace AI.Enterprise.Configuration.Extensions.Documentation.Filters;

internal class IgnoreParameterOperationFilter : IOperationFilter
{
    public void Apply(OpenApiOperation operation, OperationFilterContext context)
    {
        // Without parameter descriptions there is nothing to match against, so the operation is
        // left unchanged.
        if (operation is null || context is null || context.ApiDescription?.ParameterDescriptions is null)
        {
            return;
        }

        var parametersToIgnore = context.ApiDescription
                                        .ParameterDescriptions
                                        .Where(ParameterHasIgnoreAttribute)
                                        .ToList();

        foreach (var parameterToIgnore in parametersToIgnore)
        {
            // Names are compared ordinally, so case must match exactly; a description with no
            // counterpart in Parameters, such as a body parameter, is skipped.
            var parameter = operation.Parameters
                                     .FirstOrDefault(parameter => string.Equals(parameter.Name,
                                                                                parameterToIgnore.Name,
                                                                                StringComparison.Ordinal));

            if (parameter is not null)
            {
                operation.Parameters.Remove(parameter);
            }
        }
    }

    private static bool ParameterHasIgnoreAttribute(ApiParameterDescription parameterDescription)
    {
        // Only DefaultModelMetadata exposes parameter attributes; any other metadata, or a null
        // attribute list, makes the result false.
        var defaultModelMetadata = parameterDescription.ModelMetadata as DefaultModelMetadata;

        var attributes = defaultModelMetadata?.Attributes.ParameterAttributes;

        // Compares exact types, so subclasses of the attribute do not count.
        return attributes is not null &&
               attributes.Any(attribute => attribute.GetType() == typeof(SwaggerIgnoreParameterAttribute));
    }
}
