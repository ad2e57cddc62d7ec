/*
 * Translates scan-related enum values and scan progress states into LK localization keys for
 * display. Each overload is a self-contained switch with no shared state. Languages without a case
 * fall back to NotAssigned, and unmatched issue levels or progress stages fall back to Unknown.
 * The ScanProgress overload also inspects the free-form SubStage string, matching exact,
 * case-sensitive literals.
 */
using AI.Localization;
using Messages.DataContracts;
using Messages.DataContracts.Enums;

namespace AI.Common.Helpers
{
    public static class LocalizationHelper
    {
        /// <summary>
        /// Haskell, Scala, Swift and VisualBasicScript map to the NotAssigned key, the same as
        /// NotAssigned itself, so all of them display as an unassigned language.
        /// </summary>
        public static LK GetLocalizationKey(this ProgrammingLanguage language)
        {
            switch (language)
            {
                case ProgrammingLanguage.C: return LK.C_ProgrammingLanguage;
                case ProgrammingLanguage.CPlusPlus: return LK.CPlusPlus_ProgrammingLanguage;
                case ProgrammingLanguage.CSharp: return LK.CSharp_ProgrammingLanguage;
                case ProgrammingLanguage.Erlang: return LK.Erlang_ProgrammingLanguage;
                case ProgrammingLanguage.Haskell: return LK.NotAssigned_ProgrammingLanguage;
                case ProgrammingLanguage.MSIL: return LK.MSIL_ProgrammingLanguage;
                case ProgrammingLanguage.NotAssigned: return LK.NotAssigned_ProgrammingLanguage;
                case ProgrammingLanguage.ObjectPascal: return LK.ObjectPascal_ProgrammingLanguage;
                case ProgrammingLanguage.Python: return LK.Python_ProgrammingLanguage;
                case ProgrammingLanguage.Ruby: return LK.Ruby_ProgrammingLanguage;
                case ProgrammingLanguage.Scala: return LK.NotAssigned_ProgrammingLanguage;
                case ProgrammingLanguage.Swift: return LK.NotAssigned_ProgrammingLanguage;
                case ProgrammingLanguage.Other: return LK.Other_ProgrammingLanguage;
                case ProgrammingLanguage.JavaScript: return LK.JavaScript_ProgrammingLanguage;
                case ProgrammingLanguage.PhotonVisual: return LK.PhotonVisual_ProgrammingLanguage;
                case ProgrammingLanguage.ObjectiveC: return LK.ObjectiveC_ProgrammingLanguage;
                case ProgrammingLanguage.PHP: return LK.PHP_ProgrammingLanguage;
                case ProgrammingLanguage.Kotlin: return LK.Kotlin_ProgrammingLanguage;
                case ProgrammingLanguage.COBOL: return LK.COBOL_ProgrammingLanguage;
                case ProgrammingLanguage.Lua: return LK.Lua_ProgrammingLanguage;
                case ProgrammingLanguage.VisualBasicScript: return LK.NotAssigned_ProgrammingLanguage;
            }
            
            // Reached for any value without a case above, including undefined numbers cast to
            // ProgrammingLanguage.
            return LK.NotAssigned_ProgrammingLanguage;
        }

        /// <summary>
        /// Picks a key from Stage first and then, for some stages, from SubStage. SubStage tests
        /// use ordinal string equality, so a differently cased or null substage takes the else or
        /// default branch. A null scanProgress throws NullReferenceException.
        /// </summary>
        public static LK GetLocalizationKey(ScanProgress scanProgress)
        {
            // Stays Unknown for any Stage without a case below.
            LK localizationKey = LK.Unknown;
            switch (scanProgress.Stage)
            {
                case Stage.ProjectPreparation:
                    // The literal contains a space: only the exact text "Project Preparation"
                    // gives the preparation key, and every other substage, null included, reports
                    // projects detection.
                    if (scanProgress.SubStage == "Project Preparation")
                        localizationKey = LK.ScanConsoleLog_ScanStage_ProjectPreparation;
                    else
                        localizationKey = LK.ScanConsoleLog_ScanSubStage_ProjectsDetection;
                    break;
                case Stage.ArchivePackaging:
                    // Any substage other than "RestoreScanData" reports ordinary archive
                    // packaging.
                    if (scanProgress.SubStage == "RestoreScanData")
                        localizationKey = LK.ScanConsoleLog_ScanStage_ArchivePackaging_RemovingTemporaryFiles;
                    else
                        localizationKey = LK.ScanConsoleLog_ScanStage_ArchivePackaging;
                    break;
                case Stage.Analyzing:
                    switch (scanProgress.SubStage)
                    {
                        // Two spellings of the dependency download substage share one key.
                        case "DownloadingDependencies":
                        case "DependenciesDownloading":
                            localizationKey = LK.ScanConsoleLog_ScanSubStage_DependenciesDownloading;
                            break;
                        case "UserPackagesPreprocessing":
                            localizationKey = LK.ScanConsoleLog_ScanSubStage_Analyzing_CustomPackagesPreprocessing;
                            break;
                        case "UserPackagesDetecting":
                            localizationKey = LK.ScanConsoleLog_ScanSubStage_Analyzing_CustomPackagesDetecting;
                            break;
                        case "JspDecompiling":
                            localizationKey = LK.ScanConsoleLog_ScanSubStage_Analyzing_JspPackagesDecompiling;
                            break;
                        case "Preprocessing":
                            localizationKey = LK.ScanConsoleLog_ScanSubStage_Preprocessing;
                            break;
                        case "Instrumenting":
                            localizationKey = LK.ScanConsoleLog_ScanSubStage_Analyzing_Instrumenting;
                            break;
                        case "Decompiling":
                            localizationKey = LK.ScanConsoleLog_ScanSubStage_Analyzing_ProjectDecompiling;
                            break;
                        case "MissingPackagesDetecting":
                            localizationKey = LK.ScanConsoleLog_ScanSubStage_PackagesDetecting;
                            break;
                        case "CodeModelGeneration":
                            localizationKey = LK.ScanConsoleLog_ScanSubStage_Analyzing_ProjectPresentationModelGeneration;
                            break;
                        case "Building":
                            localizationKey = LK.ScanConsoleLog_ScanSubStage_Building;
                            break;
                        // An unrecognized Analyzing substage gives the project preparation key
                        // rather than Unknown; for example, a substage of "Linking" shows as
                        // project preparation.
                        default:
                            localizationKey = LK.ScanConsoleLog_ScanStage_ProjectPreparation;
                            break;
                    }
                    break;
                case Stage.PackagesScanning:
                    localizationKey = LK.ScanConsoleLog_ScanStage_PackagesScanning;
                    break;
                case Stage.RulesEngine:
                    // Only "StoringResults" reports storing results; every other RulesEngine
                    // substage reports rule application.
                    if (scanProgress.SubStage == "StoringResults")
                    {
                        localizationKey = LK.ScanConsoleLog_StoringResults;
                        break;
                    }
                    else
                    {
                        localizationKey = LK.ScanConsoleLog_ApplyingRules;
                        break;
                    }
                case Stage.GeneratingReport:
                    localizationKey = LK.ScanConsoleLog_GeneratingReport;
                    break;
                case Stage.UploadingReport:
                    localizationKey = LK.ScanConsoleLog_UploadingReport;
                    break;
                case Stage.SendReport:
                    localizationKey = LK.ScanConsoleLog_ScanStage_SendReport;
                    break;
                case Stage.GitDownloading:
                    localizationKey = LK.ScanConsoleLog_ScanStage_DownloadingProject;
                    break;
                case Stage.MavenDownloading:
                    localizationKey = LK.ScanConsoleLog_ScanStage_DownloadingMavenProject;
                    break;
            }
            return localizationKey;
        }

        public static LK GetLocalizationKey(IssueLevel issueLevel)
        {
            switch (issueLevel)
            {
                case IssueLevel.Informational:
                    return LK.IssueLevel_Informational;
                case IssueLevel.Low:
                    return LK.IssueLevel_Low;
                case IssueLevel.Medium:
                    return LK.IssueLevel_Medium;
                case IssueLevel.High:
                    return LK.IssueLevel_High;
                case IssueLevel.Critical:
                    return LK.IssueLevel_Critical;
            }

            // Any IssueLevel without a case, such as an undefined cast value, yields LK.Unknown.
            return LK.Unknown;
        }
    }
}
