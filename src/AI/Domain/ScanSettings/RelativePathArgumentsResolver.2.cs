/*
 * Resolves a folder given relative to a scan target. It looks first directly under the target and,
 * if that fails, under the target's only subdirectory.
 */
using AI.Common.PathUtils;
using System.Collections.Generic;
using System.Linq;

namespace AI.Domain.ScanSettings;

public static class RelativePathArgumentsResolver
{
    /// <summary>
    /// Returns false and sets result to null when neither location holds an existing directory.
    /// </summary>
    public static bool TryGetFolderByRelativePathInSources(SystemPath scanTarget, string relativeDir, out SystemPath result)
    {
        SystemPath path = scanTarget.AppendRelative(relativeDir);

        if (path.DirectoryExists())
        {
            result = path;
            return true;
        }

        //try to resolve it in next level
        List<SystemPath> directories = SystemPathTools.EnumerateDirectories(scanTarget).ToList();

        // Falls back only when the target has exactly one subdirectory; with none or several, the
        // lookup fails. For example, "src" under a target that holds only "repo-main" resolves to
        // target/repo-main/src.
        if (directories.Count != 1)
        {
            //unable to resolve
            result = null;
            return false;
        }

        var nextLevelSubDir = directories.First().Append(relativeDir);

        if (nextLevelSubDir.DirectoryExists())
        {
            result = nextLevelSubDir;
            return true;
        }

        result = null;
        return false;
    }
}
