/// <summary>
/// Compile-time flags marking this build as a release agent build rather than a desktop one; as
/// const values they are copied into the code that reads them.
/// </summary>
internal static class BuildInfo {
    public const bool IsDesktop = false;
    public const bool IsRelease = true;
    public const bool IsAgent = true;
}
