namespace AI.ScanAgent.Common.Helpers;

/// <summary>
/// Class for working with progress formatting
/// </summary>
public static class ProgressFormatHelper
{
    /// <summary>
    /// Formats progress
    /// </summary>
    /// <param name="progress">Progress percentage value</param>
    public static string FormatProgress(int progress)
    {
        // Only 0 and 100 get words. Every other value, even one outside 0 to 100, prints as a
        // percentage, e.g. 42 becomes "42%".
        return progress switch
        {
            0 => "started!",
            100 => "finished!",
            _ => progress + "%"
        };
    }
}
