using AI.Common.PathUtils;

namespace AI.Enterprise.Utilities;

/// <summary>
/// WebUiContentPathHelper class
/// </summary>
public static class WebUiContentPathHelper
{
    /// <summary>
    /// Web UI Root Directory Path
    /// </summary>
    public static SystemPath ContentRootPath => SystemPath.GetExecutingDirectory().Append("wwwroot");

    /// <summary>
    /// Public mutable field, so any caller can change the UI path for the whole process.
    /// </summary>
    public static string UIPath = "/ui";
}
