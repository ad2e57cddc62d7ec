/*
 * Runs command-line scan operations. Each public Run method gets an IFlowProcessor from a
 * subclass's CreateAsync and hands the real work to it. RunWithSettingsFileAsync does the most
 * work: it loads a project settings JSON file, checks every field against ProjectSettingsFile,
 * fills in defaults and checks the language against the scan type, the project name, the custom
 * yara rules and the e-mail settings. If all of that passes, it updates the project and then
 * either stops or starts a scan. Exit code 5 marks a settings error and 7 an e-mail error; other
 * results come from the processor. Subclasses supply processor creation, error logging and the
 * first mapping of JSON into settings.
 */
using AI.Common.Exceptions;
using AI.Common.Interfaces;
using AI.Localization;
using Messages.AI2;
using Messages.DataContracts;
using Messages.DataContracts.Enums;
using Messages.DataContracts.Validation;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace AI.Common.BaseScanAgent
{
    public abstract class BaseScanProcessor
    {
        /// <summary>
        /// Used only to turn report parameter error types into localized text.
        /// </summary>
        protected readonly ILocalizationService _localization;

        /// <summary>
        /// CreateAsync runs inside Task.Run, so its synchronous part runs on a thread-pool thread.
        /// The exit code is whatever RunByProjectName returns for the named project.
        /// </summary>
        public async Task<int> RunAsync(string scanTarget, string politicsPath, string projectName, string reportsFolder, string reports, bool saveReportsOnServer)
            => await (
                    await Task.Run(() => CreateAsync(scanTarget, politicsPath, reportsFolder, reports, saveReportsOnServer)).ConfigureAwait(false)
                ).RunByProjectName(projectName).ConfigureAwait(false);

        /// <summary>
        /// Builds the processor the same way as RunAsync, but runs against an existing scan result
        /// chosen by projectId and scanResultId instead of by project name.
        /// </summary>
        public async Task<int> RunByExistsScanResultAsync(string scanTarget, string politicsPath, Guid projectId, Guid scanResultId, string reportsFolder, string reports, bool saveReportsOnServer)
            => await (
                    await Task.Run(() => CreateAsync(scanTarget, politicsPath, reportsFolder, reports, saveReportsOnServer)).ConfigureAwait(false)
                ).RunByScanResult(projectId, scanResultId).ConfigureAwait(false);

        /// <summary>
        /// The processor is created before the settings file is read, so creation still happens
        /// when the file later turns out to be invalid.
        /// </summary>
        public async Task<int> RunWithSettingsFileAsync(string scanTarget, string politicsPath, string projectSettingsPath, string reportsFolder, string reports, bool saveReportsOnServer)
        {
            // 1000 means that no failure has happened yet, and each later stage runs only while it
            // holds. It is always replaced before the return: by 5 or 7 on failure, by 0 when
            // scanning is off, or by the processor's result.
            var exitCode = 1000;
            var processor = await Task.Run(() => CreateAsync(scanTarget, politicsPath, reportsFolder, reports, saveReportsOnServer)).ConfigureAwait(false);
            ProjectSettingsFile settings = null;

            try
            {
                // Read errors, malformed JSON and the AggregateException from ValidateJson all
                // land in this catch. Settings then stays null, and the following block is
                // skipped, so nothing dereferences it.
                settings = await GetSettingsWithDefaultsAsync(projectSettingsPath).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                LogError(ex);
                Console.WriteLine("Unexpected error while parsing settings file");
                exitCode = 5;
            }

            if (exitCode == 1000)
            {
                // Because of short-circuiting, the project name is not checked or reported when
                // the language and scan type check fails. Neither failure stops the yara and
                // e-mail checks below, so their messages still print.
                if (!ValidateSettings(settings) || !ValidateProjectName(settings.ProjectName))
                {
                    exitCode = 5;
                }

                //CommandLineParameters override ProjectSettings.json file
                settings.ScanTarget = null;

                var customYaraRulesFile = settings.CustomYaraRulesFile;
                string customYaraRules = null;

                // An empty or absent path leaves customYaraRules null. Assigning it below
                // overwrites any value that came from the JSON.
                if (!string.IsNullOrEmpty(customYaraRulesFile))
                {
                    try
                    {
                        if (!File.Exists(customYaraRulesFile))
                        {
                            // Throwing here sends a missing file to the same catch as read
                            // failures. The message is the path, so the output reads "Invalid
                            // custom yara file: <path>".
                            throw new FileNotFoundException(customYaraRulesFile);
                        }

                        customYaraRules = File.ReadAllText(customYaraRulesFile);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Invalid custom yara file: " + ex.Message);
                        exitCode = 5;
                    }
                }
                settings.CustomYaraRules = customYaraRules;

                // E-mail settings are optional and checked only when present. Because this runs
                // last, 7 replaces an earlier 5 when both checks fail.
                if (settings.EmailSettings != null && !settings.EmailSettings.IsEmailSettingsValid())
                {
                    Console.WriteLine("Invalid e-mail settings");
                    exitCode = 7;
                }

                // PrepareSettings and ValidateAutocheckSettingsAsync run only when no earlier check
                // set a failing exit code; the project is only updated in the second exit-code
                // check below.
                if (exitCode == 1000)
                {
                    processor.PrepareSettings(settings);
                    await processor.ValidateAutocheckSettingsAsync(settings, true).ConfigureAwait(false);
                }
            }

            if (exitCode == 1000)
            {
                // The project settings are always updated before any scan, so with ScanOff the
                // project still exists afterwards.
                await processor.UpdateProjectSettings(settings).ConfigureAwait(false);
                if (CommandParameters.ScanOff)
                {
                    Console.WriteLine("Project was created");
                    exitCode = 0;
                }
                else
                {
                    // From here the exit code is whatever the processor reports for the scan of
                    // the configured project.
                    exitCode = await processor.RunByProjectName(settings.ProjectName).ConfigureAwait(false);
                }
            }

            return exitCode;
        }

        /// <summary>
        /// These operations need no scan target, so they use the parameterless CreateAsync and
        /// return the processor's exit code unchanged.
        /// </summary>
        public async Task<int> RunListScansAsync(string projectName)
            => await (
                    await Task.Run(() => CreateAsync()).ConfigureAwait(false)
                ).RunListScans(projectName).ConfigureAwait(false);

        public async Task<int> RunCompareScansAsync(string projectName, Guid scanResultId, Guid otherScanResultId)
            => await (
                    await Task.Run(() => CreateAsync()).ConfigureAwait(false)
                ).RunCompareScans(projectName, scanResultId, otherScanResultId).ConfigureAwait(false);

        public async Task<int> RunExportProjectSettingsAsync(string projectName, string fileName)
            => await (await Task.Run(() => CreateAsync()).ConfigureAwait(false))
                .RunExportProjectSettings(projectName, fileName)
                .ConfigureAwait(false);

        /// <summary>
        /// Subclasses decide how a processor is built. The second overload also carries the scan
        /// target, the policy path and the report options.
        /// </summary>
        public abstract Task<IFlowProcessor> CreateAsync();
        public abstract Task<IFlowProcessor> CreateAsync(string scanTarget, string politicsPath, string reportsFolder = null, string reports = null, bool saveReportsOnServer = false);

        /// <summary>
        /// Called by RunWithSettingsFileAsync when loading the settings file throws.
        /// </summary>
        public abstract void LogError(Exception ex);

        /// <summary>
        /// Receives both the raw file text and the parsed object. GetSettingsWithDefaultsAsync then
        /// overwrites many fields of the result depending on which keys the JSON contains.
        /// </summary>
        protected abstract Task<ProjectSettingsFile> GetSettingsWithStartupParametersAsync(string json, JObject jSettings);

        protected BaseScanProcessor(ILocalizationService localization)
        {
            _localization = localization;
        }

        /// <summary>
        /// Maps each known error type to its localization key. For example, DomainNotFound gives
        /// the text for ReportOption_DomainNotFound.
        /// </summary>
        private string GetReportErrorDescriptionLocalization(ReportParameterErrorType errorType)
        {
            LK? localizationKey = null;

            switch (errorType)
            {
                case ReportParameterErrorType.DomainNotFound:
                    localizationKey = LK.ReportOption_DomainNotFound;
                    break;
                case ReportParameterErrorType.ReportParameterNotFound:
                    localizationKey = LK.ReportOption_ReportParameterNotFound;
                    break;
                case ReportParameterErrorType.ConfigurationParameterNotFound:
                    localizationKey = LK.ReportOption_ConfigurationParameterNotFound;
                    break;
                case ReportParameterErrorType.ConfigurationProhibited:
                    localizationKey = LK.ReportOption_ConfigurationProhibited;
                    break;
            }

            // An error type with no case leaves the key null and yields an empty string without
            // calling the localization service.
            return localizationKey == null ? string.Empty : _localization.GetValue(localizationKey.Value);
        }

        /// <summary>
        /// The steps run in order: read the file, parse it (malformed JSON throws), validate each
        /// field, let the subclass build settings, then normalize and default the fields. Every
        /// exception goes back to the caller.
        /// </summary>
        private async Task<ProjectSettingsFile> GetSettingsWithDefaultsAsync(string projectSettingsPath)
        {
            var file = File.ReadAllText(projectSettingsPath);
            var json = JObject.Parse(file);
            ValidateJson(json);
            var settings = await GetSettingsWithStartupParametersAsync(file, json).ConfigureAwait(false);

            // List fields follow one pattern. An absent key gives an empty array. A present key
            // has null and empty entries dropped and the rest sorted. An explicit JSON null gives
            // a null from ToObject, which the ?? fallback catches.
            if (!json.TryGetValue(nameof(ProjectSettingsFile.SkipFileFormats), out var skipFileFormats))
            {
                settings.SkipFileFormats = Array.Empty<string>();
            }
            else
            {
                // Sorting uses the raw strings, and the "*." prefix is removed after sorting.
                // Example: ["*.txt", "", "*.log"] becomes ["*.log", "*.txt"] and then ["log",
                // "txt"].
                settings.SkipFileFormats = skipFileFormats.ToObject<IEnumerable<string>>()
                    ?.Where(x => !string.IsNullOrEmpty(x))
                    ?.OrderBy(x => x)
                    ?.Select(PrepareFileFormat)
                    .ToArray() ?? Array.Empty<string>();
            }

            if (!json.TryGetValue(nameof(ProjectSettingsFile.SkipFilesFolders), out var skipFilesFolders))
            {
                settings.SkipFilesFolders = Array.Empty<string>();
            }
            else
            {
                settings.SkipFilesFolders = skipFilesFolders?.ToObject<IEnumerable<string>>()
                    ?.Where(x => !string.IsNullOrEmpty(x))
                    ?.OrderBy(x => x)
                    ?.ToArray() ?? Array.Empty<string>();
            }

            if (!json.TryGetValue(nameof(ProjectSettingsFile.DisabledTypes), out var disabledTypes))
            {
                settings.DisabledTypes = Array.Empty<string>();
            }
            else
            {
                settings.DisabledTypes = disabledTypes.ToObject<IEnumerable<string>>()
                    ?.Where(x => !string.IsNullOrEmpty(x))
                    ?.OrderBy(x => x)
                    ?.ToArray() ?? Array.Empty<string>();
            }

            if (!json.TryGetValue(nameof(ProjectSettingsFile.EnabledPatterns), out var enabledPatterns))
            {
                settings.EnabledPatterns = Array.Empty<string>();
            }
            else
            {
                settings.EnabledPatterns = enabledPatterns.ToObject<IEnumerable<string>>()
                    ?.Where(x => !string.IsNullOrEmpty(x))
                    ?.OrderBy(x => x)
                    ?.ToArray() ?? Array.Empty<string>();
            }

            // Unlike the other lists, an absent key or a JSON null falls back to
            // ScanSettingsDefaults.DisabledPatterns. An explicit empty array still gives an empty
            // array.
            if (!json.TryGetValue(nameof(ProjectSettingsFile.DisabledPatterns), out var disabledPatterns))
            {
                settings.DisabledPatterns = ScanSettingsDefaults.DisabledPatterns.ToArray();
            }
            else
            {
                settings.DisabledPatterns = disabledPatterns.ToObject<IEnumerable<string>>()
                    ?.Where(x => !string.IsNullOrEmpty(x))
                    ?.OrderBy(x => x)
                    ?.ToArray() ?? ScanSettingsDefaults.DisabledPatterns.ToArray();
            }

            if (!json.TryGetValue(nameof(ProjectSettingsFile.ConfigurationFiles), out var configurationFiles))
            {
                settings.ConfigurationFiles = Array.Empty<string>();
            }
            else
            {
                settings.ConfigurationFiles = configurationFiles.ToObject<IEnumerable<string>>()
                    ?.Where(x => !string.IsNullOrEmpty(x))
                    ?.OrderBy(x => x)
                    ?.ToArray() ?? Array.Empty<string>();
            }

            // The file holds minutes and the settings hold seconds, so 5 becomes 300. Without the
            // key, the subclass's value stays.
            if (json.TryGetValue(nameof(ProjectSettingsFile.PreprocessingTimeout), out var value_pt1))
            {
                settings.PreprocessingTimeout = value_pt1.Value<int>() * 60; // convert to seconds
            };

            // Only an absent key triggers the default level. A present key keeps the subclass's
            // value.
            if (!json.TryGetValue(nameof(ProjectSettingsFile.Level), out var value_level))
            {
                settings.Level = BlackBoxScanLevel.Path_and_Parameters_Discovery;
            };

            // Only whether these keys are present matters, not their values. For a BucketCode scan
            // with neither key, PM analysis is turned on and taint analysis off.
            var pmNodePresent = json.TryGetValue(nameof(ProjectSettingsFile.UsePmAnalysis), out var _);
            var taintNodePresent = json.TryGetValue(nameof(ProjectSettingsFile.UseTaintAnalysis), out var _);

            if (!pmNodePresent && !taintNodePresent && settings.ScanAppType.HasFlag(ScanAppType.BucketCode))
            {
                settings.UsePmAnalysis = true;
                settings.UseTaintAnalysis = false;
            }

            // An absent key forces false, whatever the subclass produced.
            if (!json.TryGetValue(nameof(ProjectSettingsFile.ConsiderPreviousScan), out var _))
            {
                settings.ConsiderPreviousScan = false;
            }

            if (!json.TryGetValue(nameof(ProjectSettingsFile.IsDownloadDependencies), out var _))
            {
                settings.IsDownloadDependencies = false;
            }

            // A BucketCode scan with PM analysis not enabled and taint analysis set to false has
            // no analysis left, so loading fails here.
            if (settings.ScanAppType.HasFlag(ScanAppType.BucketCode)
                && settings.UsePmAnalysis != true
                && settings.UseTaintAnalysis == false)
            {
                throw new InvalidSettingsException("Empty PM settings");
            }

            // The Autocheck-prefixed key wins. Only when it is absent is the unprefixed key
            // ("Site" here) copied in. The three blocks below treat proxy, authentication and
            // custom headers the same way.
            if (!json.ContainsKey(nameof(ProjectSettingsFile.AutocheckSite))
                && json.TryGetValue("Site", out var value_site))
            {
                settings.AutocheckSite = value_site?.ToString();
            }

            if (!json.ContainsKey(nameof(ProjectSettingsFile.AutocheckProxySettings))
                && json.TryGetValue(nameof(ProjectSettingsFile.ProxySettings), out var value_proxySettings))
            {
                settings.AutocheckProxySettings = value_proxySettings?.ToObject<BlackBoxProxySettings>();
            }

            if (!json.ContainsKey(nameof(ProjectSettingsFile.AutocheckAuthentication))
                && json.TryGetValue(nameof(ProjectSettingsFile.Authentication), out var value_authentication))
            {
                settings.AutocheckAuthentication = value_authentication?.ToObject<BlackBoxAuthentication>();
            }

            if (!json.ContainsKey(nameof(ProjectSettingsFile.AutocheckCustomHeaders))
                && json.TryGetValue(nameof(ProjectSettingsFile.CustomHeaders), out var value_customHeaders))
            {
                settings.AutocheckCustomHeaders = value_customHeaders?.ToObject<List<string[]>>();
            }

            return settings;
        }

        /// <summary>
        /// Checks each JSON field on its own by deserializing it into the matching
        /// ProjectSettingsFile property's type, with that property's declared converters. This way
        /// every failing field is reported at once, not only the first.
        /// </summary>
        private static void ValidateJson(JObject json)
        {
            var exceptions = new Dictionary<string, Exception>();
            // Properties are indexed by their C# name and, below, also by any JsonProperty name. A
            // JSON key matching neither makes the indexer throw, so it is reported as a field
            // error.
            var properties = typeof(ProjectSettingsFile).GetProperties().ToDictionary(x => x.Name, x => x);
            // The property list is copied to an array first, because the loop adds entries to the
            // dictionary, and changing a dictionary while iterating its Values would throw.
            var defaultProperties = properties.Values.ToArray();
            foreach (var property in defaultProperties)
            {
                foreach (JsonPropertyAttribute attribute in property.GetCustomAttributes(typeof(JsonPropertyAttribute), false))
                {
                    properties[attribute.PropertyName] = property;
                }
            }

            foreach (var jsonProperty in json.Properties())
            {
                try
                {
                    var objProperty = properties[jsonProperty.Name];
                    var converters = objProperty.GetCustomAttributes(typeof(JsonConverterAttribute), false)
                        .Select(c =>
                        {
                            var attr = (JsonConverterAttribute)c;
                            // A new converter is created per field from the attribute's type and
                            // constructor parameters, so each field is checked with the converters
                            // its property declares.
                            return (JsonConverter)Activator.CreateInstance(attr.ConverterType, attr.ConverterParameters);
                        })
                        .ToList();
                    // The deserialized value is thrown away; only whether conversion throws
                    // matters.
                    jsonProperty.Value.ToObject(objProperty.PropertyType, JsonSerializer.Create(new JsonSerializerSettings { Converters = converters }));
                }
                catch (Exception ex)
                {
                    // Keyed by the JSON name. JObject property names are unique, so no entry is
                    // overwritten.
                    exceptions[jsonProperty.Name] = ex;
                }
            }

            if (exceptions.Any())
            {
                // Pluralizes the header: one failure prints "Error while parsing…", two or more
                // print "Errors while parsing…".
                var errorsLabel = exceptions.Count > 1 ? "s" : "";
                Console.WriteLine($"Error{errorsLabel} while parsing settings file:");
                foreach (var entry in exceptions)
                {
                    Console.WriteLine($"     Field \"{entry.Key}\": {entry.Value.Message}");
                }
                throw new AggregateException("Parsing error", exceptions.Values);
            }
        }

        /// <summary>
        /// Accepts only certain languages. It then limits the scan type to the flags that matter
        /// for the language and requires either none of them, or exactly one that fits the
        /// language.
        /// </summary>
        private static bool ValidateSettings(ProjectSettingsFile settings)
        {
            // Gives the ScanAppType flag each language needs. A language without a case is
            // rejected.
            bool MainLangCorrectlyMapped(ProgrammingLanguage lang, ScanAppType type)
            {
                switch (lang)
                {
                    case ProgrammingLanguage.DotNet:
                    case ProgrammingLanguage.DotNetCore:
                    case ProgrammingLanguage.Jsp:
                        return type.HasFlag(ScanAppType.Code);

                    case ProgrammingLanguage.C:
                        return type.HasFlag(ScanAppType.Binary);

                    case ProgrammingLanguage.Android:
                        return type.HasFlag(ScanAppType.Apk);

                    case ProgrammingLanguage.Objective_C:
                    case ProgrammingLanguage.Perl:
                    case ProgrammingLanguage.PHP:
                    case ProgrammingLanguage.Ruby:
                    case ProgrammingLanguage.JavaScript:
                    case ProgrammingLanguage.Python:
                    case ProgrammingLanguage.Swift:
                    case ProgrammingLanguage.Scala:
                    case ProgrammingLanguage.Sql:
                    case ProgrammingLanguage.VbDotNet:
                    case ProgrammingLanguage.Java:
                        return type.HasFlag(ScanAppType.BucketCode);

                    default:
                        return false;
                }
            }

            var programmingLanguage = settings.ProgrammingLanguage;
            var isDynamicLang = programmingLanguage == ProgrammingLanguage.PHP
                || programmingLanguage == ProgrammingLanguage.JavaScript 
                || programmingLanguage == ProgrammingLanguage.Ruby 
                || programmingLanguage == ProgrammingLanguage.Perl 
                || programmingLanguage == ProgrammingLanguage.Python 
                || programmingLanguage == ProgrammingLanguage.Swift 
                || programmingLanguage == ProgrammingLanguage.Java 
                || programmingLanguage == ProgrammingLanguage.VbDotNet 
                || programmingLanguage.IsSqlLanguage();

            // Rejects any language outside the dynamic set, the .NET family, C and Android.
            if (!isDynamicLang &&
                !programmingLanguage.IsDotNetLanguage() &&
                programmingLanguage != ProgrammingLanguage.C && 
                programmingLanguage != ProgrammingLanguage.Android)
            {
                return false;
            }

            // BucketCode belongs to the mask only for dynamic languages. For other languages a
            // BucketCode flag is ignored by the count below.
            var mask = ScanAppType.Code | ScanAppType.Binary | ScanAppType.Apk;
            if (isDynamicLang)
            {
                mask |= ScanAppType.BucketCode;
            }

            var result = settings.ScanAppType & mask;
            // With no masked flag set, this reduces to ScanAppType being nonzero. Otherwise result
            // & (result - 1) clears the lowest set bit, so zero means exactly one flag. Example:
            // PHP with only BucketCode is valid; PHP with Code|BucketCode is rejected; DotNet with
            // only BucketCode gives result 0 and is valid.
            var isValidScanType = result == 0 && (settings.ScanAppType & ~result) != 0 || result != 0 && (result & (result - 1)) == 0 && MainLangCorrectlyMapped(programmingLanguage, settings.ScanAppType);
            return isValidScanType;
        }

        /// <summary>
        /// Prints a general line, then a specific reason for the three known failures. Any other
        /// non-Valid result prints only the general line and still returns false.
        /// </summary>
        private bool ValidateProjectName(string projectName)
        {
            var nameError = ProjectValidator.ValidateName(projectName);

            if (nameError != ProjectNameValidationResult.Valid)
            {
                Console.WriteLine("Invalid project name");

                switch (nameError)
                {
                    case ProjectNameValidationResult.EmptyName:
                        Console.WriteLine("Project's name should not be empty");
                        break;
                    case ProjectNameValidationResult.InvalidSpaces:
                        Console.WriteLine("Spaces at the beginning and the end are unacceptable");
                        break;
                    case ProjectNameValidationResult.TooLongName:
                        Console.WriteLine("Project's name length should not be more than 255 characters");
                        break;
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// "*.js" becomes "js", while "js" and ".js" are returned unchanged. Null entries are
        /// filtered out before this runs.
        /// </summary>
        private static string PrepareFileFormat(string format) => format.StartsWith("*.") ? format.Remove(0, 2) : format;

        /// <summary>
        /// Combines invalid file-name and path characters with '#'. The set removes characters that
        /// appear in both lists.
        /// </summary>
        private static HashSet<char> GenerateWrongCharacters()
        {
            var characters = new HashSet<char>();
            foreach (var sign in Path.GetInvalidFileNameChars())
            {
                characters.Add(sign);
            }

            foreach (var sign in Path.GetInvalidPathChars())
            {
                characters.Add(sign);
            }

            characters.Add('#');
            return characters;
        }
    }
}
