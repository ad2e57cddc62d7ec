/*
 * Loads, version-checks, migrates and schema-validates .aiproj.json project settings. ParseJson
 * turns raw text into a JObject and wraps reader errors in InvalidSettingsException.
 * IsCurrentVersion rejects versions outside 1.1–1.6 and reports whether the file can be used
 * without migration. ConvertToCurrentVersion maps an older layout through AutoMapper, and
 * ValidateSettingsFileAsync checks text against an embedded schema. Separately, the directory
 * lookup deserializes the file directly, and ValidateSettings checks its scan modules.
 */
namespace AI.Domain.Logic.Implementations;

using AI.Common.PathUtils;
using AI.Domain.Exceptions;
using AI.Domain.Logic.Interfaces;
using AI.Domain.ScanSettings.Enums;
using AI.Domain.SettingsFile;
using AutoMapper;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NJsonSchema;
using NJsonSchema.Validation;
using Utilities.Common.Extensions;

public class SettingsFileService : ISettingsFileService
{
    public const string AiprojFileName = ".aiproj.json";

    private readonly ILogger _logger;
    private readonly IMapper _mapper;

    /// <summary>
    /// Forwards to the ILogger overload so dependency injection can supply a typed logger; both
    /// arguments are null-checked there.
    /// </summary>
    public SettingsFileService(ILogger<SettingsFileService> logger, IMapper mapper)
        : this((ILogger)logger, mapper)
    {
    }

    public SettingsFileService(ILogger logger, IMapper mapper)
    {
        this._logger = logger ?? throw new ArgumentNullException(nameof(logger));
        this._mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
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
        // A missing Version property is treated as 1.6, so an unversioned file counts as current.
        var currentVersion = new Version(
            jSettings.TryGetValue(nameof(AiprojSettingsFile.Version), out var jVersion)
                ? jVersion.ToObject<string>()!
                : "1.6");
        // Throws for anything outside 1.1–1.6 before the narrower check below; for example "1.2"
        // passes here but returns false, while "1.7" throws.
        this.ValidateVersion(currentVersion);

        var minimumSupportedVersion = new Version("1.3");
        var compatibleVersion = new Version("1.6");

        // True only for 1.3 through 1.6 inclusive.
        return currentVersion >= minimumSupportedVersion && currentVersion <= compatibleVersion;
    }

    public JObject ConvertToCurrentVersion(JObject jSettings)
    {
        this._logger.LogWarning(
            "The configuration file is out of date. Starting the file migration and attempting to convert the outdated parameters according to the new format.");
        PreviousSettingFile previousSettingFile;
        try
        {
            // Incompatible values surface while deserializing into the older model; the
            // exception's Path names the offending property and is logged when present.
            previousSettingFile = jSettings.ToObject<PreviousSettingFile>()!;
        }
        catch (JsonSerializationException ex)
        {
            if (!string.IsNullOrWhiteSpace(ex.Path))
            {
                this._logger.LogError("Invalid parameter: {}", ex.Path);
            }
            throw new InvalidSettingsException("Invalid project settings", ex);
        }
        // AutoMapper turns the older model into the current one, which is re-serialized so callers
        // keep working with a JObject.
        return JObject.FromObject(this._mapper.Map<AiprojSettingsFile>(previousSettingFile));
    }

    public async Task ValidateSettingsFileAsync(string json)
    {
        // The schema is an embedded resource whose name is built from the namespace parts, so
        // renaming those namespaces or moving the schema changes the lookup.
        var jsonSchemaStream = typeof(AiprojSettingsFile).Assembly
            .GetManifestResourceStream($"{nameof(AI)}.{nameof(Domain)}.{nameof(SettingsFile)}.DataSchemas.aiproj-current.json");
        string jSchemaString;
        try
        {
            using var reader = new StreamReader(jsonSchemaStream!);
            jSchemaString = await reader.ReadToEndAsync();
        }
        finally
        {
            // Releases the resource stream whether or not reading succeeded; a missing resource
            // leaves it null.
            if (jsonSchemaStream != null)
            {
                await jsonSchemaStream.DisposeAsync();
            }
        }

        var schema = await JsonSchema.FromJsonAsync(jSchemaString);

        // Validates the raw text rather than a parsed object, so it does not depend on ParseJson
        // having run.
        var errors = schema.Validate(json);
        if (!errors.IsEmpty())
        {
            // Nested errors are flattened and duplicates removed; every message is logged before
            // the single exception is thrown.
            foreach (var errorMessage in this.GetErrorMessages(errors).ToHashSet())
            {
                this._logger.LogError(errorMessage);
            }

            throw new InvalidSettingsException("Invalid project settings");
        }
    }

    /// <summary>
    /// Recursively expands ChildSchemaValidationError, which groups errors per sub-schema, into
    /// leaf messages formatted as path and error kind.
    /// </summary>
    private IEnumerable<string> GetErrorMessages(IEnumerable<ValidationError> errors)
    {
        foreach (var e in errors)
        {
            if (e is ChildSchemaValidationError childSchemaValidationError)
            {
                foreach (var schemaError in childSchemaValidationError.Errors.Values)
                {
                    foreach (var errorMessage in this.GetErrorMessages(schemaError))
                    {
                        yield return errorMessage;
                    }
                }
            }
            else
            {
                yield return $"{e.Path}: {e.Kind}";
            }
        }
    }

    private void ValidateVersion(Version currentVersion)
    {
        // Lower than the 1.3 bound in IsCurrentVersion, so 1.1 and 1.2 are accepted but reported
        // as not current.
        var minimumSupportedVersion = new Version("1.1");
        var compatibleVersion = new Version("1.6");
        if (currentVersion.CompareTo(minimumSupportedVersion) < 0 ||
            currentVersion.CompareTo(compatibleVersion) > 0)
        {
            throw new InvalidProjectSettingsVersionException("Invalid .aiproj settings file version");
        }
    }

    public bool TryGetAiprojFileSettingsFromDirectory(SystemPath directoryPath, out AiprojSettingsFile? settingsFile)
    {
        var filePath = directoryPath.Append(AiprojFileName);
        if (!filePath.FileExists())
        {
            settingsFile = null;
            return false;
        }

        // This path does no version check or schema validation; the text is deserialized straight
        // into the current model.
        var parsedText = filePath.ReadAllText();

        settingsFile = JsonConvert.DeserializeObject<AiprojSettingsFile>(parsedText);
        return true;
    }

    public bool ValidateSettings(AiprojSettingsFile settings)
    {
        if (settings == null)
        {
            return false;
        }

        // Requires at least one module other than SBOM, so an empty list or SBOM alone yields
        // false.
        return settings.ScanModules.Any(x => x != ScanModuleType.SBOM);
    }
}
