/*
 * Rewrites each enum type's schema so its allowed values are the names, as strings, of the members
 * lacking IgnoreEnumValueAttribute; schemas of other types are left untouched.
 */
using System.Reflection;
using Messages.DataContracts.SwaggerDocumentationAttributes;
using Microsoft.OpenApi.Any;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace AI.Enterprise.Configuration.Extensions.Documentation.Filters;

internal class IgnoreEnumValueSchemaFilter : ISchemaFilter
{
    public void Apply(OpenApiSchema schema, SchemaFilterContext context)
    {
        if (!context.Type.IsEnum)
        {
            return;
        }

        var enumValues = new List<IOpenApiAny>();
        foreach (var enumValue in Enum.GetValues(context.Type))
        {
            if (!context.Type.GetMember(enumValue.ToString()!)[0].GetCustomAttributes<IgnoreEnumValueAttribute>().Any())
            {
                enumValues.Add(new OpenApiString(enumValue.ToString()));
            }
        }

        // Assigning replaces whatever enum list the generator produced, so hidden members drop out
        // of the document.
        schema.Enum = enumValues;
    }
}
