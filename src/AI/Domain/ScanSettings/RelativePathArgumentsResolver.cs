/*
 * Finds a folder in the scan sources by relative path, first directly under the scan target, then
 * under its only subdirectory.
 */
using System.Linq;
using AI.Common.PathUtils;

namespace AI.Domain.ScanSettings;

public static class RelativePathArgumentsResolver
{
    public static bool TryGetFolderByRelativePathInSources(SystemPath scanTarget, string relativeDir,
        out SystemPath result)
    {
        result = default!;
        var directlyAppended = scanTarget.AppendRelative(relativeDir);
        if (directlyAppended.DirectoryExists())
        {
            result = directlyAppended;
            return true;
        }

        // The fallback runs only with exactly one subdirectory, e.g. target T with single child C
        // and relativeDir lib tries T/lib, then C/lib; with zero or several it returns false and
        // result stays default.
        var directory = scanTarget.EnumerateDirectories().ToList();
        if (directory.Count != 1)
        {
            return false;
        }

        var sourceSubdirAppended = directory.First().Append(relativeDir);
        if (sourceSubdirAppended.DirectoryExists())
        {
            result = sourceSubdirAppended;
            return true;
        }

        return false;
    }
}
