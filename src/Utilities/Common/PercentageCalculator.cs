using System;

namespace Utilities.Common;

public static class PercentageCalculator
{
    /// <summary>
    /// Sets progress to the whole percentage of done in total and calls notify when it changed.
    /// A total of 0 or less counts as 0 %.
    /// </summary>
    public static void CalculateAndNotifyIfNew(ref long progress, long total, long done, Action<int> notify)
    {
        var percentage = total > 0 ? Math.Min(done * 100 / total, 100) : 0;
        if (percentage == progress)
            return;

        progress = percentage;
        notify?.Invoke((int)percentage);
    }
}
