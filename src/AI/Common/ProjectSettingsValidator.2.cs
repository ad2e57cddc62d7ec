/*
 * Checks a scan's .NET project-type settings against the scan target and throws
 * InvalidSettingsException, which maps to exit code 5, on the first problem. Other languages and
 * AutoDetect pass untouched. A configured solution file or web site folder must be relative and
 * must exist inside the target. When the target is itself a file, the setting must name that file.
 */
using AI.Common.Exceptions;
using Messages.DataContracts;
using Messages.DataContracts.Enums;

using Utilities.Common.Extensions;

namespace AI.Common
{
    public static class ProjectSettingsValidator
    {
        public static void ValidateDependentSettingsForScanTarget(IScanSettings scanSettings, string scanTarget)
        {
            // True only when the target exists and is not a directory. A missing target counts as
            // a folder, and its nested paths are then probed on disk.
            var isFileTarget = SystemPathExtensions.Exists(scanTarget.AsPath(), out var isDirectory) && !isDirectory;
            // For a file target, nestedPathIsDirectory is ignored and only the file name is
            // compared, ignoring case: target src/App.sln with SolutionFile app.sln passes.
            // Otherwise the setting is joined to the target and checked as a directory or as a
            // file.
            bool NestedPathExists(string root, string nestedPath, bool nestedPathIsDirectory)
            {
                if (isFileTarget)
                {
                    return StringExtensions.OrdinalIgnoreCaseEquals(nestedPath, SystemPathExtensions.GetFileName(root.AsPath()));
                }

                var fullPath = SystemPathExtensions.Combine(root.AsPath(), nestedPath);
                return nestedPathIsDirectory ? fullPath.DirectoryExists() : fullPath.FileExists();
            }

            if (scanSettings.Common.ProgrammingLanguage.IsDotNetLanguage())
            {
                switch (scanSettings.DotNet.ProjectType)
                {
                    case DotNetProjectType.AutoDetect:
                        break;
                    case DotNetProjectType.SolutionFile:
                        var sln = scanSettings.DotNet.SolutionFile.AsPath();
                        // An empty setting skips both checks.
                        if (!sln.IsEmpty())
                        {
                            if (sln.IsRooted())
                            {
                                throw new InvalidSettingsException(
                                    "Absolute path for solution file not supported: SolutionFile");
                            }

                            if (!NestedPathExists(scanTarget, (string)sln, false))
                            {
                                throw new InvalidSettingsException($"Solution file not exists: {sln}");
                            }
                        }

                        break;
                    case DotNetProjectType.WebSiteFolder:
                        var webSiteFolder = scanSettings.DotNet.WebSiteFolder.AsPath();
                        if (!webSiteFolder.IsEmpty())
                        {
                            if (webSiteFolder.IsRooted())
                            {
                                throw new InvalidSettingsException(
                                    "Absolute path for web site folder not supported: WebSiteFolder");
                            }

                            if (!NestedPathExists(scanTarget, (string)webSiteFolder, true))
                            {
                                throw new InvalidSettingsException($"Web site folder not exists: {webSiteFolder}");
                            }
                        }

                        break;
                    // Any project type other than the three above fails validation.
                    default:
                        throw new InvalidSettingsException("Please set project type first");
                }
            }
        }
    }
}
