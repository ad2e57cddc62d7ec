using AI.Common.PathUtils;
using AI.ScanAgent.Common.Abstract;
using System.Reflection;

#nullable enable
namespace AI.ScanAgent.Common.Services;

/// <summary>
/// Returns version strings of client and installer components.
/// For example, when you call <seealso cref="GetClientVersion"/>,
/// AI.UX version is returned.
/// </summary>
public sealed class VersionProvider : BaseVersionProvider
{
    /// <inheritdoc />
    protected override string InstallerComponentName => "ApplicationInspector";

    /// <inheritdoc />
    protected override string ClientComponentName => "AI.UX";

    /// <inheritdoc />
    public VersionProvider() : base(Assembly.GetEntryAssembly().Location.AsPath().GetDirectoryPath())
    {
    }
}
