/*
 * Report filter bits by analysis source, one bit each. All is 1 + 2 + 4 + 8 + 16 = 31, so a new
 * source would take 32 and would also need adding to All.
 */
using System;

namespace AI.Domain.Report.Filter
{
    [Flags]
    public enum FilterSourceType
    {
        None = 0,
        MachineLearning = 1,
        CodePatternsAnalysis = 2,
        ConfigurationFlawsAnalysis = 4,
        Sca = 8,
        BlackBox = 16,
        All = MachineLearning | CodePatternsAnalysis | ConfigurationFlawsAnalysis | Sca | BlackBox
    }
}
