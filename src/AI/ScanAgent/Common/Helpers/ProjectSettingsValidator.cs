/*
 * Checks that the .NET-specific paths in scan settings point to something that exists under the
 * scan target, and throws InvalidSettingsException at the first problem. The public method decides
 * once whether the target is an existing file. It then runs the same check on the Windows .NET
 * settings and on the JSA .NET settings, each only when its language kind is selected. ProjectType
 * decides whether the solution file or the website folder is checked.
 */
using AI.Common.PathUtils;
using AI.Domain.Exceptions;
using AI.Domain.ScanSettings.Enums;
using Messages.DataContracts.ScanSettings;
using Messages.DataContracts.ScanSettings.Abstract;
using Messages.DataContracts.Enums.Extensions;

namespace AI.ScanAgent.Common.Helpers;

/// <summary>
/// Input parameters validator
/// </summary>
public static class ProjectSettingsValidator
{

    /// <summary>
    /// Validates dependent settings
    /// </summary>
    /// <param name="scanSettings">Scan settings</param>
    /// <param name="scanTarget">Scan target path</param> 
    /// <exception cref="InvalidSettingsException" />
    public static void ValidateDependentSettingsForScanTarget(ScanSettings scanSettings, SystemPath scanTarget)
    {
        // False when the target is missing or is a directory; computed once and shared by both
        // checks below.
        var isExistAndFile = scanTarget.Exists(out var isDirectory, false) && !isDirectory;
        
        if (scanSettings.CommonSettings.ProgrammingLanguages.HasWindowsDotNetLanguage())
        {
            ValidateDotNetSettings(scanSettings.DotNetSettings, scanTarget, isExistAndFile);
        }

        // Both blocks can run. When both language kinds are selected, the Windows settings are
        // checked first, so an error there throws before the JSA settings are examined.
        if (scanSettings.CommonSettings.ProgrammingLanguages.HasJsaDotNetLanguage())
        {
            ValidateDotNetSettings(scanSettings.JsaDotNetSettings, scanTarget, isExistAndFile);
        }
    }

    private static void ValidateDotNetSettings(IDotNetSettings dotNetSettings, SystemPath scanTarget, bool isFileTarget)
    {
        switch (dotNetSettings.ProjectType)
        {
            case DotNetProjectType.SolutionFile:
            {
                var solutionFile = dotNetSettings.SolutionFile.AsPath().TrimStartCurrentDirectoryNotation();
                // An empty path, after trimming, leaves nothing to check and is accepted.
                if (solutionFile.IsEmpty())
                {
                    break;
                }

                // Only relative paths are allowed, because the path is resolved against the scan
                // target below.
                if (solutionFile.IsRooted())
                {
                    throw new InvalidSettingsException("Absolute path for solution file not supported: SolutionFile");
                }

                if (!NestedPathExists(scanTarget, solutionFile, false))
                {
                    throw new InvalidSettingsException($"Solution file not exists: {solutionFile}");   
                }
                
                break;
            }
            case DotNetProjectType.WebSite:
            {
                var webSiteFolder = dotNetSettings.WebSiteFolder.AsPath().TrimStartCurrentDirectoryNotation(); 
                if (webSiteFolder.IsEmpty())
                {
                    break;
                }

                if (webSiteFolder.IsRooted())
                {
                    throw new InvalidSettingsException("Absolute path for web site folder not supported: WebSiteFolder");
                }

                if (!NestedPathExists(scanTarget, webSiteFolder, true))
                {
                    throw new InvalidSettingsException($"Web site folder not exists: {webSiteFolder}");
                }
                break; 
            }
            // Default is accepted without checks, and any ProjectType other than the three listed
            // throws.
            case DotNetProjectType.Default:
                return;
            default:
                throw new InvalidSettingsException("Please set project type first");
        }

        bool NestedPathExists(SystemPath root, SystemPath nestedPath, bool nestedPathIsDirectory)
        {
            var nestedPathTrimmed = nestedPath.TrimStartCurrentDirectoryNotation();
            // When the target is a file, the disk is not consulted: the nested path passes only if
            // it equals the target's own name.
            if (isFileTarget)
            {
                return nestedPathTrimmed.Equals(root.GetName());
            }

            // A directory target, or a missing one, is searched on disk: the website folder must
            // exist as a directory and the solution file as a file.
            var fullPath = root.Append(nestedPathTrimmed);
            return nestedPathIsDirectory ? fullPath.DirectoryExists() : fullPath.FileExists();
        }
    }
}  
