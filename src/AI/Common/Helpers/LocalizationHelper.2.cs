/*
 * Turns a programming language or a scan's progress into a Localization.LK key for display text.
 * The language overload is an extension method with a one-to-one switch and an Unknown fallback.
 * The progress overload switches first on Stage. For four stages it also switches on the SubStage
 * string, which must match case and spelling exactly, and unmatched substages fall back to a
 * general key for that stage. A Stage with no case returns the zero value of LK rather than
 * throwing.
 */
using Messages.DataContracts;
using Messages.DataContracts.Enums;

namespace AI.Common.Helpers
{
    public static class LocalizationHelper
    {
        /// <summary>
        /// Each listed language maps to the key with the same suffix. Any value without a case
        /// returns ProgrammingLanguage_Unknown, so a language needs its own case here to get its
        /// own text.
        /// </summary>
        public static Localization.LK GetLocalizationKey(this ProgrammingLanguage language)
        {
            switch (language)
            {
                case ProgrammingLanguage.JavaScript:
                    return Localization.LK.ProgrammingLanguage_JavaScript;
                case ProgrammingLanguage.CSharp:
                    return Localization.LK.ProgrammingLanguage_CSharp;
                case ProgrammingLanguage.VisualBasic:
                    return Localization.LK.ProgrammingLanguage_VisualBasic;
                case ProgrammingLanguage.CPp:
                    return Localization.LK.ProgrammingLanguage_CPp;
                case ProgrammingLanguage.ObjectiveC:
                    return Localization.LK.ProgrammingLanguage_ObjectiveC;
                case ProgrammingLanguage.Swift:
                    return Localization.LK.ProgrammingLanguage_Swift;
                case ProgrammingLanguage.TypeScript:
                    return Localization.LK.ProgrammingLanguage_TypeScript;
                case ProgrammingLanguage.Python:
                    return Localization.LK.ProgrammingLanguage_Python;
                case ProgrammingLanguage.Php:
                    return Localization.LK.ProgrammingLanguage_Php;
                case ProgrammingLanguage.Ruby:
                    return Localization.LK.ProgrammingLanguage_Ruby;
                case ProgrammingLanguage.Flex:
                    return Localization.LK.ProgrammingLanguage_Flex;
                case ProgrammingLanguage.Https:
                    return Localization.LK.ProgrammingLanguage_Https;
                case ProgrammingLanguage.JSP:
                    return Localization.LK.ProgrammingLanguage_JSP;
                case ProgrammingLanguage.PerlCGI:
                    return Localization.LK.ProgrammingLanguage_PerlCGI;
                case ProgrammingLanguage.Mobile:
                    return Localization.LK.ProgrammingLanguage_Mobile;
                case ProgrammingLanguage.Ios:
                    return Localization.LK.ProgrammingLanguage_Ios;
                default:
                    return Localization.LK.ProgrammingLanguage_Unknown;
            }
        }

        /// <summary>
        /// Not an extension method, so it is called as
        /// LocalizationHelper.GetLocalizationKey(progress). A null scanProgress throws
        /// NullReferenceException when Stage is read. A null SubStage causes no error, because a
        /// switch on a null string takes the default branch.
        /// </summary>
        public static Localization.LK GetLocalizationKey(ScanProgress scanProgress)
        {
            // Stays default(Localization.LK), the enum's zero value, when Stage matches none of
            // the cases below; callers receive that value with no error.
            var result = default(Localization.LK);
            switch (scanProgress.Stage)
            {
                case Stage.Queued:
                    result = Localization.LK.ScanningProgress_Queued;
                    break;
                case Stage.DataValidation:
                    switch (scanProgress.SubStage)
                    {
                        // This substage name contains a space, unlike the others here;
                        // "ProjectPreparation" without the space would give DataValidationTotal
                        // instead.
                        case "Project Preparation":
                            result = Localization.LK.ScanningProgress_ProjectPreparation;
                            break;
                        default:
                            result = Localization.LK.ScanningProgress_DataValidationTotal;
                            break;
                    }

                    break;
                case Stage.Initialization:
                    switch (scanProgress.SubStage)
                    {
                        // Only "RestoreScanData" has its own key; every other Initialization
                        // substage, null included, maps to ScanningProgress_Initialization.
                        case "RestoreScanData":
                            result = Localization.LK.ScanningProgress_RestoreScanData;
                            break;
                        default:
                            result = Localization.LK.ScanningProgress_Initialization;
                            break;
                    }

                    break;
                case Stage.Dependency:
                    switch (scanProgress.SubStage)
                    {
                        // Two spellings of the downloading substage are accepted, and both give
                        // ScanningProgress_DownloadingPackages.
                        case "DownloadingDependencies":
                        case "DependenciesDownloading":
                            result = Localization.LK.ScanningProgress_DownloadingPackages;
                            break;
                        case "UserPackagesPreprocessing":
                            result = Localization.LK.ScanningProgress_UserPackagesPreprocessing;
                            break;
                        case "UserPackagesDetecting":
                            result = Localization.LK.ScanningProgress_UserPackagesDetecting;
                            break;
                        case "JspDecompiling":
                            result = Localization.LK.ScanningProgress_JspDecompiling;
                            break;
                        case "Preprocessing":
                            result = Localization.LK.ScanningProgress_Preprocessing;
                            break;
                        case "Instrumenting":
                            result = Localization.LK.ScanningProgress_Instrumenting;
                            break;
                        case "Decompiling":
                            result = Localization.LK.ScanningProgress_Decompiling;
                            break;
                        case "MissingPackagesDetecting":
                            result = Localization.LK.ScanningProgress_MissingPackagesDetecting;
                            break;
                        case "CodeModelGeneration":
                            result = Localization.LK.ScanningProgress_CodeModelGeneration;
                            break;
                        case "Building":
                            result = Localization.LK.ScanningProgress_Building;
                            break;
                        // An unrecognized Dependency substage shows the same ProjectPreparation
                        // key as the "Project Preparation" data-validation substage. So any other
                        // text under Stage.Dependency yields ScanningProgress_ProjectPreparation.
                        default:
                            result = Localization.LK.ScanningProgress_ProjectPreparation;
                            break;
                    }
                    break;
                // Scan, RefreshIssues, Exporting, Notify and RulesDocumenting ignore SubStage
                // entirely.
                case Stage.Scan:
                    result = Localization.LK.ScanningProgress_Scanning;
                    break;
                case Stage.RefreshIssues:
                    result = Localization.LK.ScanningProgress_RefreshIssues;
                    break;
                case Stage.Reports:
                    switch (scanProgress.SubStage)
                    {
                        // Only the exact text "StoringResults" gets its own key; every other
                        // Reports substage shows GeneratingReports.
                        case "StoringResults":
                            result = Localization.LK.ScanningProgress_StoringResults;
                            break;
                        default:
                            result = Localization.LK.ScanningProgress_GeneratingReports;
                            break;
                    }

                    break;
                case Stage.Exporting:
                    result = Localization.LK.ScanningProgress_ExportingReports;
                    break;
                case Stage.Notify:
                    result = Localization.LK.ScanningProgress_SendEmails;
                    break;
                case Stage.RulesDocumenting:
                    result = Localization.LK.ScanningProgress_RuleDocumenting;
                    break;
            }

            return result;
        }
    }
}
