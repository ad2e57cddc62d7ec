/*
 * Accepts project settings JSON only when it already matches the current settings format; it
 * returns the text unchanged, or null so that another converter can try.
 */
using System.Runtime.CompilerServices;
using AI.Common.Interfaces;
using AI.Domain.SettingsFile;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
#pragma warning disable CA1305

[assembly: InternalsVisibleTo("AI.ScanAgent.Test")]

namespace AI.ScanAgent.Common.Services
{
    public class AiprojConverter : IConverter
    {
        private readonly ILogger _logger;

        public AiprojConverter(ILogger logger)
        {
            _logger = logger;
        }

        public string ConvertToAiproj(string json)
        {
            try
            {
                var settings = new JsonSerializerSettings
                {
                    MissingMemberHandling = MissingMemberHandling.Error,
                };
                var settingsFile = JsonConvert.DeserializeObject<AiprojSettingsFile>(json, settings);
                return settingsFile == null ? null : json;
            }
            catch (JsonSerializationException e)
            {
                _logger.LogDebug(e.Message);
                if (!string.IsNullOrWhiteSpace(e.Path))
                {
                    _logger.LogError($"At least one parameter '{e.Path}' does not match the new format");
                }
            }

            return null;
        }
    }
}
