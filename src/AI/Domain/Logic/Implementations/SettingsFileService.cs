/*
 * Loads, checks and upgrades .aiproj project settings. Raw JSON is parsed into a JObject and its
 * Version field is checked against the supported 1.3 to 1.7 range. Older files are converted by
 * deserializing them into the previous settings model and mapping that with AutoMapper to the
 * current model. Separately, the text can be checked against a JSON schema embedded in the
 * assembly, with every distinct error logged before an InvalidSettingsException is thrown.
 */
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
using Utilities.Common.Extensions;

namespace AI.Domain.Logic.Implementations;
public class SettingsFileService : ISettingsFileService
{
    private readonly ILogger _logger;
    private readonly IMapper _mapper;

    /// <summary>
    /// Lets dependency injection supply the typed logger while reusing the null checks of the
    /// non-generic constructor.
    /// </summary>
    public SettingsFileService(ILogger<SettingsFileService> logger, IMapper mapper) : this((ILogger)logger, mapper)
    {
    }

    public SettingsFileService(ILogger logger, IMapper mapper)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
    }

    public JObject ParseJson(string json)
    {
        try
        {
            return JObject.Parse(json);
        }
        catch (JsonReaderException ex)
        {
            // Malformed JSON is reported as a settings error, with the reader exception kept as
            // the inner exception.
            throw new InvalidSettingsException("Invalid .aiproj setting file", ex);
        }
    }

    public bool IsCurrentVersion(JObject jSettings)
    {
        // A file without a Version field is treated as version 1.7.
        var currentVersion = new Version(jSettings.TryGetValue("Version", out var versionToken) ? versionToken.ToObject<string>() : "1.7");
        // Versions outside 1.3 to 1.7 throw here instead of returning false; for example, 1.5
        // passes this check and the method returns false, while 2.0 throws.
        ValidateVersion(currentVersion);

        var latestVersion = new Version("1.7");
        var oldestVersion = new Version("1.7");

        return currentVersion >= oldestVersion && currentVersion <= latestVersion;
    }

    public JObject ConvertToCurrentVersion(JObject jSettings)
    {
        _logger.LogWarning("The configuration file is out of date. Starting the file migration and attempting to convert the outdated parameters according to the new format.");
        PreviousSettingFile prevSettings;

        try
        {
            // Deserializes into the older model; a value of the wrong type raises
            // JsonSerializationException, whose Path names the offending JSON location.
            prevSettings = jSettings.ToObject<PreviousSettingFile>();
        }
        catch (JsonSerializationException ex)
        {
            if (!string.IsNullOrWhiteSpace(ex.Path))
            {
                _logger.LogError("Invalid parameter: {}", ex.Path);
            }

            throw new InvalidSettingsException("Invalid project settings", ex);
        }

        // The mapping profile turns the old model into the current one, which is then turned back
        // into a JObject so it can follow the same path as an up-to-date file.
        var v1_7Context = _mapper.Map<AiprojSettingsFile>(prevSettings);

        return JObject.FromObject(v1_7Context);
    }

    public async Task ValidateSettingsFileAsync(string json)
    {
        // The schema is read from a resource embedded in the assembly that defines
        // AiprojSettingsFile.
        await using Stream stream = typeof(AiprojSettingsFile).Assembly.GetManifestResourceStream(@"AI.Domain.SettingsFile.DataSchemas.aiproj-current.json")!;
        string schemaJson;
        using (StreamReader reader = new StreamReader(stream))
        {
            schemaJson = await reader.ReadToEndAsync();
        }
        JsonSchema jSchema = await JsonSchema.FromJsonAsync(schemaJson);

        // Validate takes the raw JSON text and returns the violations as a tree, with nested
        // errors held inside child and multi-type errors.
        var errors = jSchema.Validate(json);

        if (!errors.IsEmpty())
        {
            // Flattened messages are put into a set so that a line with the same path and kind,
            // reached through several branches, is logged only once.
            var uniqueMessages = GetErrorMessages(errors).ToHashSet();
            foreach (var message in uniqueMessages)
            {
                _logger.LogError(message);
            }

            throw new InvalidSettingsException("Invalid project settings");
        }
    }

    /// <summary>
    /// Flattens the NJsonSchema error tree into text lines, where each indentation level is four
    /// spaces.
    /// </summary>
    private IEnumerable<string> GetErrorMessages(IEnumerable<NJsonSchema.Validation.ValidationError> errors, int indentation = 0)
    {
        string indent = new string(' ', indentation * 4);

        foreach (var error in errors)
        {
            // A child schema error is not reported itself; the errors it holds are expanded at the
            // same indentation.
            if (error is NJsonSchema.Validation.ChildSchemaValidationError childSchemaValidationError)
            {
                foreach (var errorNode in childSchemaValidationError.Errors.Values)
                {
                    foreach (var message in GetErrorMessages(errorNode, indentation))
                    {
                        yield return indent + message;
                    }
                }
            }
            else if (error is NJsonSchema.Validation.MultiTypeValidationError multiTypeValidation)
            {
                // The parent line comes first, followed by the failure for each candidate type one
                // level deeper.
                yield return $"{indent}{error.Path}: {error.Kind} - Value doesn't match any of the required types";

                foreach (var typeNode in multiTypeValidation.Errors.Values)
                {
                    foreach (var message in GetErrorMessages(typeNode, indentation + 1))
                    {
                        yield return indent + message;
                    }
                }
            }
            else
            {
                yield return $"{indent}{error.Path}: {error.Kind}";
            }
        }
    }

    private void ValidateVersion(Version currentVersion)
    {
        var oldestVersion = new Version("1.3");
        var latestVersion = new Version("1.7");

        if (currentVersion.CompareTo(oldestVersion) < 0 || currentVersion.CompareTo(latestVersion) > 0)
        {
            throw new InvalidProjectSettingsVersionException("Invalid .aiproj settings file version");
        }
    }

    public bool TryGetAiprojFileSettingsFromDirectory(SystemPath directoryPath, out AiprojSettingsFile settingsFile)
    {
        // The file must sit directly in the given directory under the fixed name .aiproj.json.
        var aiprojFilePath = directoryPath.Append(".aiproj.json");

        if (!aiprojFilePath.FileExists())
        {
            settingsFile = null;
            return false;
        }
        else
        {
            var text = aiprojFilePath.ReadAllText();
            // Deserialized straight into the current model, with no version check, conversion or
            // schema validation.
            settingsFile = JsonConvert.DeserializeObject<AiprojSettingsFile>(text);
            return true;
        }
    }

    public bool ValidateSettings(AiprojSettingsFile settings)
    {
        // An empty ScanModules list also gives false, because Any finds no element.
        if (settings == null) { return false; }

        // Make sure we are not only trying to regenerate secrets.
        return settings.ScanModules.Any(x => x != ScanModuleType.SecretsRegeneration);
    }
}
