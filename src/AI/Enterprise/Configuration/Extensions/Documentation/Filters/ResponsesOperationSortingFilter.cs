/*
 * Swagger operation filter that rebuilds an operation's response map in order of status-code key.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;
using Utilities.Common.Extensions;

namespace AI.Enterprise.Configuration.Extensions.Documentation.Filters
{
    internal sealed class ResponsesOperationSortingFilter : IOperationFilter
    {
        public void Apply(OpenApiOperation operation, OperationFilterContext context)
        {
            // A null or empty response map is left as it is.
            if (operation.Responses.IsNullOrEmpty())
            {
                return;
            }

            var sortedResponses = new OpenApiResponses();
            // Keys are ordered as strings, so "201" comes after "200" and before "400"; the sorted
            // copy then replaces the original map.
            foreach (KeyValuePair<string, OpenApiResponse> x in operation.Responses.OrderBy(x => x.Key))
            {
                sortedResponses.Add(x.Key, x.Value);
            }

            operation.Responses = sortedResponses;
        }
    }
}
