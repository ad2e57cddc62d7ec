using System.Collections.Generic;
using System.Linq;
using AI.Domain.ScanSettings.Enums;
using Messages.DataContracts.Enums;
using Messages.DataContracts.PmTaint;

namespace Messages.Extensions
{
    /// <summary>
    /// Turns the modules of a settings file into the engines of a scan and back.
    /// </summary>
    public static class ScanModuleTypeExtensions
    {
        /// <summary>
        /// The engines that run the listed modules on one language: machine-learning analysis of
        /// JavaScript runs on the JavaScript engine, of pygrep on none.
        /// </summary>
        public static ScanAppType ToScanAppType(this IEnumerable<ScanModuleType> modules, ProgrammingLanguages language)
        {
            var result = ScanAppType.None;
            foreach (var module in modules ?? Enumerable.Empty<ScanModuleType>())
            {
                result |= module switch
                {
                    ScanModuleType.MachineLearning => language switch
                    {
                        ProgrammingLanguages.JavaScript => ScanAppType.AIOne,
                        ProgrammingLanguages.PYGREP => ScanAppType.None,
                        _ => ScanAppType.Taint
                    },
                    ScanModuleType.CodePatternsAnalysis => ScanAppType.D,
                    ScanModuleType.ConfigurationFlawsAnalysis => ScanAppType.Inspector,
                    ScanModuleType.SCA => ScanAppType.FingerprintDetector,
                    ScanModuleType.ScaNew or ScanModuleType.ScaModule => ScanAppType.Sca,
                    ScanModuleType.BlackBox => ScanAppType.Web,
                    _ => ScanAppType.None
                };
            }

            return result;
        }

        /// <summary>
        /// The modules of a settings file that give these engines; taint and public-method analysis
        /// are modules of their own.
        /// </summary>
        public static IReadOnlyCollection<ScanModuleType> FromScanAppType(this ScanAppType scanAppType, bool useTaintAnalysis, bool usePmAnalysis)
        {
            var modules = new List<ScanModuleType>();
            if ((scanAppType & (ScanAppType.Taint | ScanAppType.AIOne)) != ScanAppType.None)
            {
                modules.Add(ScanModuleType.MachineLearning);
            }

            if (scanAppType.HasFlag(ScanAppType.D))
            {
                modules.Add(ScanModuleType.CodePatternsAnalysis);
            }

            if (scanAppType.HasFlag(ScanAppType.Inspector))
            {
                modules.Add(ScanModuleType.ConfigurationFlawsAnalysis);
            }

            if (scanAppType.HasFlag(ScanAppType.FingerprintDetector))
            {
                modules.Add(ScanModuleType.SCA);
            }

            if (scanAppType.HasFlag(ScanAppType.Sca))
            {
                modules.Add(ScanModuleType.ScaNew);
            }

            if (scanAppType.HasFlag(ScanAppType.Web))
            {
                modules.Add(ScanModuleType.BlackBox);
            }

            if (useTaintAnalysis)
            {
                modules.Add(ScanModuleType.TaintAnalysis);
            }

            if (usePmAnalysis)
            {
                modules.Add(ScanModuleType.PublicMethod);
            }

            return modules;
        }
    }
}
