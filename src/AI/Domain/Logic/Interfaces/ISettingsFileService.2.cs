/*
 * Contract for parsing, version-checking, migrating and validating .aiproj settings, and for
 * reading them from a directory; SettingsFileService implements it.
 */
namespace AI.Domain.Logic.Interfaces;

using AI.Common.PathUtils;
using AI.Domain.SettingsFile;
using Newtonsoft.Json.Linq;

public interface ISettingsFileService
{
    JObject ParseJson(string json);

    bool IsCurrentVersion(JObject jSettings);

    JObject ConvertToCurrentVersion(JObject jSettings);

    Task ValidateSettingsFileAsync(string json);

    bool TryGetAiprojFileSettingsFromDirectory(SystemPath directoryPath, out AiprojSettingsFile? settingsFile);

    bool ValidateSettings(AiprojSettingsFile settings);
}
