/*
 * Contract for reading, version-checking, migrating and schema-validating .aiproj settings,
 * implemented by SettingsFileService.
 */
using AI.Common.PathUtils;
using AI.Domain.SettingsFile;
using Newtonsoft.Json.Linq;

namespace AI.Domain.Logic.Interfaces;
public interface ISettingsFileService
{
    JObject ParseJson(string json);
    bool IsCurrentVersion(JObject jSettings);
    JObject ConvertToCurrentVersion(JObject jSettings);
    Task ValidateSettingsFileAsync(string json);
    /// <summary>
    /// Returns false and a null result when the directory has no settings file.
    /// </summary>
    bool TryGetAiprojFileSettingsFromDirectory(SystemPath directoryPath, out AiprojSettingsFile settingsFile);
    bool ValidateSettings(AiprojSettingsFile settings);
}
