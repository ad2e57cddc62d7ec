/*
 * Settings of a .NET scan, read through IDotNetSettings for the project type, solution file and
 * web-site folder. When it is missing, SetDefaults creates it with UsePublicAnalysisMethod and
 * DownloadDependencies on.
 */
using AI.Domain.ScanSettings.Enums;
using Messages.DataContracts.ScanSettings.Abstract;

namespace Messages.DataContracts.ScanSettings.Settings
{
    public class DotNetSettings : IDotNetSettings
    {
        public DotNetProjectType ProjectType { get; set; }
        public string SolutionFile { get; set; }
        public string WebSiteFolder { get; set; }
        public string CustomParameters { get; set; }
        public bool UsePublicAnalysisMethod { get; set; }
        public bool UseEntryPointAnalysisMethod { get; set; }
        public bool DownloadDependencies { get; set; }
    }
}
