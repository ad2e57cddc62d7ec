namespace AI.Domain.SettingsFile;

/// <summary>
/// Current (.aiproj) format of the project settings file.
/// </summary>
public sealed class AiprojSettingsFile
{
}
