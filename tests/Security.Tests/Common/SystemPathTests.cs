/*
 * Tests SystemPath, the path wrapper that `AsPath()` builds from a string. The first three tests
 * need no disk: they check joining, naming, relative paths and escaping on path text alone. The
 * last test creates a random temporary directory, writes to it and always deletes it.
 */
using AI.Common.PathUtils;
using Xunit;

namespace Security.Tests.Common;

public class SystemPathTests
{
    [Fact]
    public void JoinParentAndName()
    {
        // The trailing slash of "src/" stays in the joined path, but `GetName` and
        // `GetDirectoryPath` ignore it.
        var path = "/data/projects".AsPath().Append("demo", "src/");

        Assert.Equal("/data/projects/demo/src/", path.ToString());
        Assert.Equal("src", path.GetName());
        Assert.Equal("/data/projects/demo", path.GetDirectoryPath().ToString());
        Assert.Equal("/data/projects/demo/src", path.TrimTrailingSlashes().ToString());
        // The `/` operator joins the same way `Append` does.
        Assert.Equal("/data/x", ("/data".AsPath() / "x").ToString());
    }

    [Fact]
    public void RelativePathsAreTakenOnWholeSegments()
    {
        var root = "/data/projects".AsPath();

        Assert.Equal("demo/a.cs", "/data/projects/demo/a.cs".AsPath().GetRelativeFrom(root).ToString());
        // "/data/projectsX" shares its text prefix with the root but not a whole segment, so the
        // result is empty rather than "X/a.cs".
        Assert.True("/data/projectsX/a.cs".AsPath().GetRelativeFrom(root).IsEmpty());
        // A path equal to the root has no relative part and gives an empty path.
        Assert.True("/data/projects".AsPath().GetRelativeFrom(root).IsEmpty());
        Assert.Equal("/backup/demo/a.cs", "/data/projects/demo/a.cs".AsPath().Rebase(root, "/backup".AsPath()).ToString());
        // Only leading "./" segments are dropped; trimming stops at the first ".." segment.
        Assert.Equal("a/b", "././a/b".AsPath().TrimStartCurrentDirectoryNotation().ToString());
        Assert.Equal("../x", "./../x".AsPath().TrimStartCurrentDirectoryNotation().ToString());
    }

    [Fact]
    public void EscapedNamesComeBackAsTheyWere()
    {
        // The ':' becomes "#3a". The literal '#' already in the name becomes "#23", so unescaping
        // cannot mistake the original "#3ac" text for an escape.
        var escaped = SystemPath.EscapeFileName("a:b#3ac", new[] { ':' });

        Assert.Equal("a#3ab#233ac", escaped);
        Assert.Equal("a:b#3ac", SystemPath.UnescapeFileName(escaped, new[] { ':' }));
        // A name that already holds "#2f" comes back unchanged after escaping and unescaping the
        // whole path.
        Assert.Equal("/data/a#2fb", "/data/a#2fb".AsPath().EscapePath().UnescapePath().ToString());
    }

    [Fact]
    public void ExistsTellsFilesFromFolders()
    {
        var dir = SystemPath.CreateRandomTempDirectory();
        try
        {
            var file = dir.Append("a.txt");
            file.WriteAllText("x");
            dir.Append("sub").CreateDirectory();

            Assert.True(file.Exists(out var isDirectory) && !isDirectory);
            Assert.True(dir.Exists(out isDirectory) && isDirectory);
            // For a missing path ending in '/', the out flag is still true, so a caller must check
            // the return value first.
            Assert.False(dir.Append("missing/").Exists(out isDirectory));
            Assert.True(isDirectory);
            Assert.True(file.IsFileReadable());
            Assert.False(dir.Append("missing.txt").IsFileReadable());
            // The empty "sub" folder is not listed; only the file appears.
            Assert.Equal(new[] { "a.txt" }, dir.EnumerateFiles(true).Select(x => x.GetName()));
            Assert.Equal(1, dir.CountSize());
        }
        finally
        {
            // Runs even when an assertion fails, so the temporary directory is not left behind.
            dir.Delete();
        }
    }
}
