/*
 * Checks that the paths in the .NET scan settings point at something inside the scan target, and
 * throws InvalidSettingsException on the first problem. Only .NET languages are checked. For the
 * Solution and Website project types a non-empty path must be relative and must exist under the
 * target, None passes, and any other type is rejected. When the target is an existing file, the
 * path is compared with that file's name instead of being looked up on disk.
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
            // False when the target is a directory or does not exist; a missing target is then
            // treated as a folder, so every nested path lookup fails.
            var isFileTarget = scanTarget.AsPath().Exists(out bool isDirectory, false) && !isDirectory;

            bool NestedPathExists( string root, string nestedPath, bool nestedPathIsDirectory)
            {
                var trimmedPath = nestedPath?.AsPath().TrimStartCurrentDirectoryNotation() ?? string.Empty;

                if (isFileTarget)
                {
                    // Case-insensitive name match: a target of src/App.sln with SolutionFile
                    // App.sln passes, while Other.sln throws.
                    return trimmedPath.OrdinalIgnoreCaseEquals(root.AsPath().GetFileName());
                }

                var combinedPath = root.AsPath().Combine(trimmedPath);

                // A solution path must be a file and a web site path a directory, so a folder
                // named like the solution does not pass.
                return nestedPathIsDirectory
                    ? combinedPath.DirectoryExists()
                    : combinedPath.FileExists();
            }

            if (scanSettings.Common.ProgrammingLanguage.IsDotNetLanguage())
            {
                switch (scanSettings.DotNet.ProjectType)
                {
                    case DotNetProjectType.None:
                        break;
                    case DotNetProjectType.Solution:
                    {
                        var solutionFile = scanSettings.DotNet.SolutionFile.AsPath().TrimStartCurrentDirectoryNotation();
                        if (!solutionFile.IsEmpty())
                        {
                            // A rooted path is refused before the existence check, so an absolute
                            // path fails even when it points inside the target.
                            if (solutionFile.IsRooted())
                            {
                                throw new InvalidSettingsException("Absolute path for solution file not supported: SolutionFile");
                            }
                            if (!NestedPathExists(scanTarget, solutionFile, nestedPathIsDirectory: false))
                            {
                                throw new InvalidSettingsException(string.Format("Solution file not exists: {0}", solutionFile));
                            }
                        }
                        break;
                    }
                    case DotNetProjectType.Website:
                    {
                        var webSiteFolder = (scanSettings.DotNet.WebSiteFolder).AsPath().TrimStartCurrentDirectoryNotation();
                        if (!webSiteFolder.IsEmpty())
                        {
                            if (webSiteFolder.IsRooted())
                            {
                                throw new InvalidSettingsException("Absolute path for web site folder not supported: WebSiteFolder");
                            }
                            if (!NestedPathExists(scanTarget, webSiteFolder, nestedPathIsDirectory: true))
                            {
                                throw new InvalidSettingsException(string.Format("Web site folder not exists: {0}", webSiteFolder));
                            }
                        }
                        break;
                    }
                    // Any ProjectType other than None, Solution or Website, including values
                    // outside the enum, stops validation here.
                    default:
                        throw new InvalidSettingsException("Please set project type first");
                }
            }
        }
    }
}
