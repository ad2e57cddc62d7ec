/*
 * Swagger operation filter that adds a "401" response described as Unauthorized to operations
 * whose method and declaring class both lack AllowAnonymousAttribute, unless a 401 entry already
 * exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Authorization;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace AI.Enterprise.Configuration.Extensions.Documentation.Filters
{
    internal sealed class UnauthorizedResponsesOperationFilter : IOperationFilter
    {
        public void Apply(OpenApiOperation operation, OperationFilterContext context)
        {
            // Inherited attributes of the declaring type are joined with the method's own; if
            // DeclaringType is null, the whole chain yields null and the empty array is used.
            IEnumerable<AllowAnonymousAttribute> allowAnonymousAttributes =
                context.MethodInfo.DeclaringType?.GetCustomAttributes(true).Union(
                    context.MethodInfo.GetCustomAttributes(true))
                .OfType<AllowAnonymousAttribute>() ??
                Array.Empty<AllowAnonymousAttribute>();

            string responseCode = (
                (int)System.Net.HttpStatusCode.Unauthorized
                ).ToString();

            // The ContainsKey check keeps an existing 401 description; without it, Add would throw
            // on the duplicate key.
            if (!allowAnonymousAttributes.Any() &&
                !operation.Responses.ContainsKey(responseCode))
            {
                operation.Responses.Add(responseCode,
                    new OpenApiResponse { Description = "Unauthorized" });
            }
        }
    }
}
