/*
 * Settings for Swagger setup: enabled by default, XML comment files default to the entry assembly
 * name plus .xml, plus optional generator callbacks.
 */
using System.Reflection;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace AI.Enterprise.Configuration.Extensions.Documentation;

public class SwaggerOptions
{
    public bool UseSwagger { get; set; } = true;

    public IReadOnlyCollection<string> XmlCommentFiles { get; set; } = new[]
    {
        $"{Assembly.GetEntryAssembly()?.GetName().Name}.xml"
    };

    public Action<SwaggerGenOptions>[]? OptionsActions { get; set; }
}
