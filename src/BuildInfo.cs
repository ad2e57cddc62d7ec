/// <summary>
/// Constant build flags: release agent, not desktop, updates suppressed.
/// </summary>
internal static class BuildInfo
{
    public const bool IsDesktop = false;
    public const bool IsUpdatesSuppressed = true;
    public const bool IsRelease = true;
    public const bool IsAgent = true;
}
