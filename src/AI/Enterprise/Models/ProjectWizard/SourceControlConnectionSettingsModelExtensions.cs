namespace AI.Enterprise.Models.ProjectWizard;

public static class SourceControlConnectionSettingsModelExtensions
{
    /// <summary>
    /// Whose sources a project scans: the login of its repository connection, null without one.
    /// </summary>
    public static string? GetScope(this SourceControlConnectionSettingsModel? settings) => settings?.Login;
}
