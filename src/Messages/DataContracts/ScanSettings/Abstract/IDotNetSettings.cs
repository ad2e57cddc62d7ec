using AI.Domain.ScanSettings.Enums;

namespace Messages.DataContracts.ScanSettings.Abstract
{
    /// <summary>
    /// What a .NET scan needs to find the code: a solution file or a web-site folder, relative to
    /// the scan target.
    /// </summary>
    public interface IDotNetSettings
    {
        DotNetProjectType ProjectType { get; }
        string SolutionFile { get; }
        string WebSiteFolder { get; }
    }
}
