using System.Collections.Generic;
using System.Linq;
using AI.Domain.Report.Filter;
using AI.Domain.ScanSettings.Enums;

namespace Messages.Extensions
{
    /// <summary>
    /// Turns the modules chosen in a report's filters into the sources the report keeps.
    /// </summary>
    public static class FilterSourceTypeExtensions
    {
        /// <summary>
        /// The sources that the listed modules find issues with; with none of them (or no list) the
        /// report keeps the default sources, as the filter's other groups do.
        /// </summary>
        public static FilterSourceType ToFilterSourceType(this IEnumerable<ScanModuleType> modules)
        {
            var result = FilterSourceType.None;
            foreach (var module in modules ?? Enumerable.Empty<ScanModuleType>())
            {
                result |= module switch
                {
                    ScanModuleType.MachineLearning or ScanModuleType.TaintAnalysis => FilterSourceType.MachineLearning,
                    ScanModuleType.CodePatternsAnalysis => FilterSourceType.CodePatternsAnalysis,
                    ScanModuleType.ConfigurationFlawsAnalysis => FilterSourceType.ConfigurationFlawsAnalysis,
                    ScanModuleType.SCA or ScanModuleType.ScaNew or ScanModuleType.ScaModule => FilterSourceType.Sca,
                    ScanModuleType.BlackBox => FilterSourceType.BlackBox,
                    _ => FilterSourceType.None
                };
            }

            return result == FilterSourceType.None ? ReportFilter.Default.SourceType : result;
        }
    }
}
