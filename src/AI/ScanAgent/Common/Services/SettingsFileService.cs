/*
 * Reads project settings JSON through steps a caller chains. ParseJson turns text into a JObject
 * and reports bad syntax as InvalidSettingsException. IsCurrentVersion checks the Version property
 * against the accepted range 1.0 to 1.1. ConvertToCurrentVersion maps the older layout to the
 * current one through AutoMapper. ValidateSettingsFileAsync checks raw text against a JSON schema
 * embedded in the domain assembly. Failures are logged through the injected logger and raised as
 * domain exceptions; the methods share no state beyond the logger and the mapper.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AI.Domain.SettingsFile;
using AI.Domain.Exceptions;
using AI.ScanAgent.Common.Interfaces;
using AutoMapper;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NJsonSchema;

namespace AI.ScanAgent.Common.Services
{
    public class SettingsFileService : ISettingsFileService
    {
        private ILogger<SettingsFileService> _logger;
        private IMapper _mapper;

        public SettingsFileService(ILogger<SettingsFileService> logger, IMapper mapper)
        {
            _logger = logger;
            _mapper = mapper;
        }

        public JObject ParseJson(string json)
        {
            try
            {
                return JObject.Parse(json);
            }
            catch (JsonReaderException ex)
            {
                throw new InvalidSettingsException("Invalid .aiproj setting file", ex);
            }
        }
        public bool IsCurrentVersion(JObject jSettings)
        {
            // A file without a Version property counts as 1.1 and is treated as current. "1.0"
            // returns false so the caller converts it, and "2.0" throws from ValidateVersion.
            var versionProperty = jSettings.TryGetValue("Version", out var settingsVersion);
            var currentVersion = new Version(versionProperty ? settingsVersion.ToObject<string>() : "1.1");
            ValidateVersion(currentVersion);
            var actualVersion = new Version("1.1");
            return currentVersion.CompareTo(actualVersion) == 0;
        }

        public JObject ConvertToCurrentVersion(JObject jSettings)
        {
            _logger.LogWarning("The configuration file is out of date. " +
                               "Starting the file migration and attempting to convert the outdated parameters according to the new format.");
            PreviousSettingFile previousSettings;
            try
            {
                // Reading into the previous model exposes type mismatches as
                // JsonSerializationException, whose Path names the offending property for the log.
                previousSettings = jSettings.ToObject<PreviousSettingFile>();
            }
            catch (JsonSerializationException ex)
            {
                if (!string.IsNullOrWhiteSpace(ex.Path))
                {
                    _logger.LogError($"Invalid parameter: {ex.Path}");
                }
                throw new InvalidSettingsException("Invalid project settings", ex);
            }
            
            // The mapper must have a map configured from PreviousSettingFile to
            // AiprojSettingsFile; the result is serialized back so callers keep working with a
            // JObject.
            var convertedSettings = _mapper.Map<AiprojSettingsFile>(previousSettings);
            return JObject.FromObject(convertedSettings);
        }

        public async Task ValidateSettingsFileAsync(string json)
        {
            // The schema is read from the manifest resources of the assembly that defines
            // AiprojSettingsFile, on every call.
            await using var stream = typeof(AiprojSettingsFile).Assembly
                .GetManifestResourceStream("AI.Domain.SettingsFile.DataSchemas.aiproj-current.json");
            using var reader = new StreamReader(stream);
            var jSchemaString = await reader.ReadToEndAsync();
            var jSchema = await JsonSchema.FromJsonAsync(jSchemaString);
            var errors = jSchema.Validate(json);
            if (errors.Any())
            {
                // Nested schema errors can repeat the same path and kind, so messages are
                // deduplicated before logging. Only the exception, without details, goes to the
                // caller.
                foreach (var error in GetErrorMessages(errors).ToHashSet())
                {
                    _logger.LogError(error);
                }

                throw new InvalidSettingsException("Invalid project settings");
            }
        }

        /// <summary>
        /// Flattens errors recursively: a child-schema error, such as one raised by a oneOf branch,
        /// contributes only the messages of its inner errors and never its own.
        /// </summary>
        private IEnumerable<string> GetErrorMessages(IEnumerable<NJsonSchema.Validation.ValidationError> errors)
        {
            foreach (var error in errors)
            {
                if (error is NJsonSchema.Validation.ChildSchemaValidationError childValidationError)
                {
                    foreach (var error1 in (childValidationError).Errors.Values)
                    {
                        foreach (var error2 in GetErrorMessages(error1))
                        {
                            yield return error2;
                        }
                    }
                    continue;
                }
                yield return $"{error.Path}: {error.Kind}";
            }
        }

        private void ValidateVersion(Version currentVersion)
        {
            var minVersion = new Version("1.0");
            var maxVersion = new Version("1.1");
            // Both bounds are inclusive, but System.Version compares missing parts as lower, so
            // "1.1.0" is greater than "1.1" and is rejected while "1.0" and "1.1" pass.
            if (currentVersion.CompareTo(minVersion) < 0 ||
                currentVersion.CompareTo(maxVersion) > 0)
            {
                throw new InvalidProjectSettingsVersionException("Invalid .aiproj settings file version");
            }
        }
    }
}
