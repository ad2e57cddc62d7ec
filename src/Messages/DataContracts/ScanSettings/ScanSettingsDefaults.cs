using Messages.DataContracts.Enums;
using Messages.DataContracts.ScanSettings.Settings;

namespace Messages.DataContracts.ScanSettings
{
    public static class ScanSettingsDefaults
    {
        /// <summary>
        /// Fills every missing section with its defaults, so that a settings file that leaves a
        /// section out reads as that section's defaults: public and protected methods analysed,
        /// dependencies downloaded, JavaScript taint and JSA analysis on.
        /// </summary>
        public static ScanSettings SetDefaults(ScanSettings settings)
        {
            settings.CommonSettings ??= new CommonSettings();
            settings.CommonSettings.SourceSettings ??= new SourceSettings();
            settings.PmTaintSettings ??= new PmTaintSettings { UsePublicAnalysisMethod = true };
            settings.DotNetSettings ??= new DotNetSettings { UsePublicAnalysisMethod = true, DownloadDependencies = true };
            settings.JsaDotNetSettings ??= new JsaDotNetSettings { UsePublicAnalysisMethod = true, DownloadDependencies = true };
            settings.JavaSettings ??= new JavaSettings { UsePublicAnalysisMethod = true, DownloadDependencies = true };
            settings.JavaScriptSettings ??= new JavaScriptSettings
            {
                UsePublicAnalysisMethod = true,
                DownloadDependencies = true,
                UseTaintAnalysis = true,
                UseJsaAnalysis = true
            };
            settings.GoSettings ??= new GoSettings { UsePublicAnalysisMethod = true };
            settings.PhpSettings ??= new PhpSettings { UsePublicAnalysisMethod = true, DownloadDependencies = true };
            settings.PythonSettings ??= new PythonSettings { UsePublicAnalysisMethod = true, DownloadDependencies = true };
            settings.RubySettings ??= new RubySettings { UsePublicAnalysisMethod = true };
            settings.PygrepSettings ??= new PygrepSettings();
            settings.ScaSettings ??= new ScaSettings();
            return settings;
        }

        /// <summary>
        /// Whether this program's edition may run the given kind of scan. Nothing in the files says
        /// which editions this program is built for, so the gate stays closed.
        /// </summary>
        public static bool IsAllowedToScanByThisAssembly(ScanAppType scanAppType) => false;
    }
}
