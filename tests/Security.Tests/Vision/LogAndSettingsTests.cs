/*
 * Checks the static LogHelper switches and the thread count setting of InferenceCore. Logs are
 * read directly from the AILogs and AIDebugImages folders under the application base directory.
 * Each switch is turned off again in a finally block, so later tests see writing disabled. A fresh
 * Guid marker tells this run's lines apart from anything already in the files.
 */
using AI.Common;
using AI.Common.Log;
using Xunit;

namespace Security.Tests.Vision;

public class LogAndSettingsTests
{
    [Fact]
    public void LogHelperWritesOnlyWhenEnabled()
    {
        string logDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AILogs");
        string marker = Guid.NewGuid().ToString();
        // Joins all log files, or returns empty when the folder does not exist yet.
        string Logs() => Directory.Exists(logDir)
            ? string.Join("\n", Directory.GetFiles(logDir).Select(File.ReadAllText))
            : string.Empty;

        LogHelper.EnableLogWrite = false;
        LogHelper.InfoLog("off " + marker);
        Assert.DoesNotContain(marker, Logs());

        LogHelper.EnableLogWrite = true;
        try
        {
            // The second argument must appear on the following line, as the assertion below
            // expects.
            LogHelper.InfoLog("info " + marker, "second line");
            LogHelper.ErrorLog("error " + marker);
        }
        finally
        {
            LogHelper.EnableLogWrite = false;
        }

        // Log files are named by the current day, with the level as a suffix.
        string day = DateTime.Now.ToString("yyyyMMdd");
        Assert.Contains("info " + marker + "\nsecond line", File.ReadAllText(Path.Combine(logDir, day + "_info.log")));
        Assert.Contains("error " + marker, File.ReadAllText(Path.Combine(logDir, day + "_error.log")));
        Assert.DoesNotContain("off " + marker, Logs());

        string imageDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AIDebugImages");
        // A 2 by 2 gray image with one byte per pixel.
        var image = new RawImage(new byte[] { 1, 2, 3, 4 }, 2, 2, EnumColorType.Gray8);
        LogHelper.EnableDebugImageWrite = true;
        try
        {
            LogHelper.SaveDebugImages(image, marker);
        }
        finally
        {
            LogHelper.EnableDebugImageWrite = false;
        }
        // Exactly one file named with the marker and an underscore must exist, and it must read
        // back to the same bytes.
        string saved = Assert.Single(Directory.GetFiles(imageDir, marker + "_*"));
        Assert.Equal(image.DataBuffer, RawImage.ReadRawImageFromFile(saved).DataBuffer);
    }

    [Fact]
    public void InferenceCoreKeepsAValidThreadCount()
    {
        var core = new InferenceCore();
        core.SetConfig(new Dictionary<EnumInferCoreConfigKey, string> { [EnumInferCoreConfigKey.CPU_ThreadNum] = "4" }, EnumDeviceType.CPU);
        // A new instance reads the value set on another one, so the setting is shared across
        // instances.
        Assert.Equal("4", new InferenceCore().GetConfig(EnumInferCoreConfigKey.CPU_ThreadNum, EnumDeviceType.CPU));
        // Zero threads is rejected and leaves the earlier value of 4 in place.
        Assert.Throws<ArgumentOutOfRangeException>(() => core.SetConfig(EnumInferCoreConfigKey.CPU_ThreadNum, "0", EnumDeviceType.CPU));
        Assert.Equal("4", core.GetConfig(EnumInferCoreConfigKey.CPU_ThreadNum, EnumDeviceType.CPU));
    }
}
