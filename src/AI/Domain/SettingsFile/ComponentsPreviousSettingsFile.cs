namespace AI.Domain.SettingsFile;

/// <remarks>This class should not be modified! It was not bumped to version 2.0.0, so it can't be updated! Use settings versions instead!</remarks>
[Obsolete("not used in current version")]
public sealed class ComponentsPreviousSettingsFile
{
	/// <summary>
	/// Kept only so that older settings files carrying this flag still deserialize; nothing else
	/// reads it here.
	/// </summary>
	public bool UseCustomYaraRules { get; set; }
}
