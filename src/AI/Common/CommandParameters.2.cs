/*
 * Parses command-line arguments into process-wide static fields that other code reads after Load
 * runs. Load walks the array once and matches each argument, ignoring case, against known option
 * names. Switches set a flag, while value options advance the index to consume the next argument
 * through GetItem. Fields are never reset, so they keep their initializers until a matching option
 * appears, and a repeated option or a second Load call overwrites earlier values. Unknown
 * arguments are ignored.
 */
using System;
using System.Linq;
using Messages.DataContracts;

#pragma warning disable CA2211 // Non-constant fields should not be visible

namespace AI.Common
{
    /// <summary>
    ///     Descapsulated parameters from command line.
    /// </summary>
    public static class CommandParameters
    {
        public static bool DisableInterpretCores;
        /// <summary>
        /// Stays true unless --full-scan is given.
        /// </summary>
        public static bool Incremental = true;
        public static bool IsBinaryEnabled = false;
        public static bool IsConsoleEnabled;
        public static bool IsDebug;
        public static bool NeedRestoreSources;
        public static bool NoClearCache;
        public static bool NoLocalize;
        /// <summary>
        /// Set by either --politics-path or --policies-path, so whichever appears later in the
        /// arguments wins.
        /// </summary>
        public static string PoliticsPath;
        public static string ProjectName;
        public static string ProjectSettingsPath;
        public static string Reports;
        public static string ReportsFolder;
        public static bool SaveReportsOnServer = false;
        public static string ScanTarget;
        public static bool SynchronizeWithOtherInstances = false;
        public static bool UseAgents;
        /// <summary>
        /// Stays Full unless --report-type appears. ReportTypeHasBeenSetByUser tells this default
        /// apart from an explicit option.
        /// </summary>
        public static ReportType ReportType = ReportType.Full;
        public static Guid? ProjectId;
        /// <summary>
        /// Written by both --scan-result-id and --s1, so whichever appears later in the arguments
        /// wins.
        /// </summary>
        public static Guid? ScanResultId;
        public static bool NoWait = false;
        public static bool ListScanResults = false;
        public static bool CompareScanResults = false;
        public static Guid? OtherScanResultId;
        public static bool RunByService = false;
        public static string SettingsExportFile;
        public static bool ReportTypeHasBeenSetByUser = false;
        public static bool ScanOff = false;

        public static void Load(string[] args)
        {
            // A null or empty array leaves every field at its current value.
            if (args?.Any() == true)
            {
                for (var i = 0; i < args.Length; i++)
                {
                    // item holds the option name for the whole iteration, so after a value option
                    // advances i, the remaining checks still compare the option name and never the
                    // consumed value. The loop's own increment then steps past that value.
                    // Example: ["--project-name", "-debug"] sets ProjectName to "-debug" and
                    // leaves IsDebug false.
                    var item = GetItem(i, args);
                    if (item.Equals("-nolocalize", StringComparison.OrdinalIgnoreCase))
                    {
                        NoLocalize = true;
                    }

                    if (item.Equals("-noclearcache", StringComparison.OrdinalIgnoreCase))
                    {
                        NoClearCache = true;
                    }

                    if (item.Equals("-debug", StringComparison.OrdinalIgnoreCase))
                    {
                        IsDebug = true;
                    }

                    if (item.Equals("-console", StringComparison.OrdinalIgnoreCase))
                    {
                        IsConsoleEnabled = true;
                    }

                    if (item.Equals("--project-name", StringComparison.OrdinalIgnoreCase))
                    {
                        // If the option is the last argument, GetItem returns an empty string, so
                        // ProjectName becomes empty rather than Load failing.
                        ProjectName = GetItem(++i, args);
                    }

                    if (item.Equals("--full-scan", StringComparison.OrdinalIgnoreCase))
                    {
                        Incremental = false;
                    }

                    if (item.Equals("--politics-path", StringComparison.OrdinalIgnoreCase)
                        || item.Equals("--policies-path", StringComparison.OrdinalIgnoreCase))
                    {
                        PoliticsPath = GetItem(++i, args);
                    }

                    if (item.Equals("--project-settings-file", StringComparison.OrdinalIgnoreCase))
                    {
                        ProjectSettingsPath = GetItem(++i, args);
                    }

                    if (item.Equals("--reports-folder", StringComparison.OrdinalIgnoreCase))
                    {
                        ReportsFolder = GetItem(++i, args);
                    }

                    if (item.Equals("--reports", StringComparison.OrdinalIgnoreCase))
                    {
                        Reports = GetItem(++i, args);
                    }

                    if (item.Equals("--save-reports-on-server", StringComparison.OrdinalIgnoreCase))
                    {
                        SaveReportsOnServer = true;
                    }

                    if (item.Equals("--report-type", StringComparison.OrdinalIgnoreCase))
                    {
                        // Parsing ignores case, so "full" yields ReportType.Full. An unrecognized
                        // or missing value yields default(ReportType), which is the enum's zero
                        // value and not necessarily Full.
                        ReportType = Enum.TryParse(GetItem(++i, args), true, out ReportType reportType)
                            ? reportType
                            : default(ReportType);
                        // Set even when parsing failed, so it records that the option was given,
                        // not that it named a valid report type.
                        ReportTypeHasBeenSetByUser = true;
                    }

                    if (item.Equals("--no-ai", StringComparison.OrdinalIgnoreCase))
                    {
                        DisableInterpretCores = true;
                    }

                    if (item.Equals("--sync", StringComparison.OrdinalIgnoreCase))
                    {
                        SynchronizeWithOtherInstances = true;
                    }

                    if (item.Equals("--scan-target", StringComparison.OrdinalIgnoreCase))
                    {
                        ScanTarget = GetItem(++i, args);
                    }

                    if (item.Equals("--restore-sources", StringComparison.OrdinalIgnoreCase))
                    {
                        NeedRestoreSources = true;
                    }

                    #region Enterprise launch parameters

                        // The Guid options build directly from the next argument. A missing value
                        // (an empty string) or malformed text throws FormatException out of Load,
                        // and fields already processed stay set.
                        if (item.Equals("--project-id", StringComparison.OrdinalIgnoreCase))
                        {
                            ProjectId = new Guid(GetItem(++i, args));
                        }
                        else if (item.Equals("--scan-result-id", StringComparison.OrdinalIgnoreCase))
                        {
                            ScanResultId = new Guid(GetItem(++i, args));
                        }
                        else if (item.Equals("--no-wait", StringComparison.OrdinalIgnoreCase))
                        {
                            NoWait = true;
                        }
                        else if (item.Equals("--list-results", StringComparison.OrdinalIgnoreCase))
                        {
                            ListScanResults = true;
                        }
                        else if (item.Equals("--compare-scans", StringComparison.OrdinalIgnoreCase))
                        {
                            CompareScanResults = true;
                        }
                        else if (item.Equals("--s1", StringComparison.OrdinalIgnoreCase))
                        {
                            ScanResultId = new Guid(GetItem(++i, args));
                        }
                        else if (item.Equals("--s2", StringComparison.OrdinalIgnoreCase))
                        {
                            OtherScanResultId = new Guid(GetItem(++i, args));
                        }

                        if (item.Equals("--service", StringComparison.OrdinalIgnoreCase))
                        {
                            RunByService = true;
                        }

                        if (item.Equals("--settings-export-file", StringComparison.OrdinalIgnoreCase))
                        {
                            SettingsExportFile = GetItem(++i, args);
                        }

                        if (item.Equals("--scan-off", StringComparison.OrdinalIgnoreCase))
                        {
                            ScanOff = true;
                        }

                    #endregion
                }
            }
        }

        /// <summary>
        /// Returns the element at index, or string.Empty when index is past the end; this lets a
        /// trailing value option without its value pass without an index error. Callers only pass
        /// non-negative indexes.
        /// </summary>
        private static string GetItem(int index, string[] array)
        {
            if (array.Length > index)
            {
                return array[index];
            }

            return string.Empty;
        }
    }
}
