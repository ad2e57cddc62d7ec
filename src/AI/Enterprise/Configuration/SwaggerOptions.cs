/*
 * Swagger setup options: route lists, extra SwaggerGen actions and flags; by default Swagger is
 * on, the root route is off and the arrays are null.
 */
using Swashbuckle.AspNetCore.SwaggerGen;
using System;

namespace AI.Enterprise.Configuration
{
    public class SwaggerOptions
    {
        public bool UseRootRoute { get; set; }
        public string[] SwaggerRoutes { get; set; }
        public string[] PrivateSwaggerRoutes { get; set; }
        public Action<SwaggerGenOptions>[] OptionsActions { get; set; }
        public bool UseSwagger { get; set; } = true;

        public SwaggerOptions()
        {
            UseRootRoute = false;
        }
    }
}
