/*
 * Configures AutoMapper to turn the scan settings data contract received from messages into the
 * enterprise ScanSettingsModel, along with its nested settings models. The top-level map flattens
 * CommonSettings into the model. Language-specific and black-box sections are filled only when the
 * language or scan-type flags in CommonSettings call for them. The black-box section reuses the
 * whole source object through a second map that also copies the autocheck agent settings member by
 * member. The remaining maps cover nested settings types, most by matching member names, with
 * explicit options where names differ.
 */
using System.Collections.Generic;
using AI.Domain.ScanSettings.Enums;
using AI.Enterprise.Mappings.Projects.TypeConverters;
using AI.Enterprise.Models.Scan.Licenses.Kinds;
using AI.Enterprise.Models.Scan.Settings;
using AI.Enterprise.Models.Scan.Settings.BlackBox;
using AutoMapper;
using AI.Enterprise.Models.Scan;
using Messages.DataContracts.Enums.Extensions;
using Messages.Extensions;

namespace AI.Enterprise.Mappings.Projects
{
    using Enterprise.Models.Projects.Settings.Sca;
    using Icb = Messages.DataContracts.ScanSettings.Settings.IisCrawlingSettings;
    using Cs = Messages.DataContracts.ScanSettings.Settings.CommonSettings;
    using Csm = Models.Scan.Settings.CommonSettingsModel;
    using De = Domain.ScanSettings.Enums;
    using Ds = Messages.DataContracts.Enums;
    using Dp = Messages.DataContracts.PmTaint;

    public partial class ScanSettingsMappingProfile : Profile
    {
        /// <summary>
        /// AutoMapper builds its map configuration from the CreateMap calls made here when the
        /// profile is added to a MapperConfiguration. Maps can reference each other regardless of
        /// the order they are declared in, because member types are resolved when the configuration
        /// is built.
        /// </summary>
        public ScanSettingsMappingProfile()
        {
            // Most destination members read from src.CommonSettings, so the source contract is
            // expected to carry it. Note that UseVulnerableComponentsRules is taken from
            // UseBestPracticeRules and UseAutomationFlowIntegation from
            // UseIssueTrackerIntegration, so the names on the two sides do not line up. The
            // Languages option uses the (src, context) overload and guards nulls itself: a null
            // CommonSettings short-circuits the ?. chain, and ?? [] then yields an empty
            // collection rather than null. Emails becomes string.Empty when
            // ReportMailSenderParameters is null.
            CreateMap<Messages.DataContracts.ScanSettings.ScanSettings, ScanSettingsModel>()
                .ForMember(s => s.UseVulnerableComponentsRules,
                    opt =>
                        opt.MapFrom(src => src.CommonSettings.UseBestPracticeRules))
                .ForMember(s => s.UseSastRules, opt => opt.MapFrom(src => src.CommonSettings.UseSastRules))
                .ForMember(s => s.UseSecurityPolicies, opt => opt.MapFrom(src => src.CommonSettings.UseSecurityPolicies))
                .ForMember(s => s.SkipGitIgnoreFiles, opt => opt.MapFrom(src => src.CommonSettings.SkipGitIgnoreFiles))
                .ForMember(s => s.ExcludedFilesFolders, opt => opt.MapFrom(src => src.CommonSettings.FileFolderExclusions))
                .ForMember(s => s.NotifyByMailReceivers, opt => opt.MapFrom(src => src.CommonSettings.SendEmailWithReportsAfterScan))
                .ForMember(s => s.UseAutomationFlowIntegation, opt => opt.MapFrom(src => src.CommonSettings.UseIssueTrackerIntegration))
                .ForMember(s => s.Languages, opt =>
                                                    opt.MapFrom((src, g) => src.CommonSettings?.ProgrammingLanguages.ToLegacyProgrammingLanguageGroups() ?? []))
                .ForMember(s => s.Name, opt => opt.MapFrom(src => src.Name))
                .ForMember(s => s.Emails, opt => opt.MapFrom(s =>  s.CommonSettings.ReportMailSenderParameters == null ? string.Empty : s.CommonSettings.ReportMailSenderParameters.EmailRecipients))
                .ForMember(s => s.EnabledScanModules,
                    opt =>
                    {
                        // When PmTaintSettings is null the precondition fails and
                        // EnabledScanModules is not assigned, so it keeps the destination's
                        // default value. Without this guard, the two flag reads below would
                        // dereference null.
                        opt.PreCondition(src => src.PmTaintSettings != null);
                        // Combines the scan application type with the taint and PM analysis
                        // switches through the FromScanAppType extension. This precondition checks
                        // PmTaintSettings but not CommonSettings, which the expression also reads.
                        opt.MapFrom(src => src.CommonSettings.ScanAppType.FromScanAppType(
                            src.PmTaintSettings.UseTaintAnalysis, src.PmTaintSettings.UsePmAnalysis));
                    })
                .ForMember(s => s.JsaScriptingFolder, opt => opt.MapFrom(src => src.CommonSettings.JsaScriptingFolder))
                .ForMember(s => s.BlackBoxScannerSettings, opt =>
                                                        {
                                                            // The black-box section is needed only for web scans
                                                            // or when autocheck runs after the scan. For
                                                            // example, if ScanAppType lacks the UseWeb flag and
                                                            // RunAutocheckAfterScan is false,
                                                            // BlackBoxScannerSettings is left unset. If either
                                                            // condition is true, the map below runs.
                                                            opt.PreCondition(source => source.CommonSettings != null && (source.CommonSettings.ScanAppType.HasFlag(Ds.ScanAppType.UseWeb) || source.CommonSettings.RunAutocheckAfterScan));
                                                            // Passes the whole ScanSettings object rather than
                                                            // one member. AutoMapper then resolves it through
                                                            // the ScanSettings to BlackBoxSettingsBaseModel map
                                                            // declared after this one, which reads WebTargetUrl,
                                                            // proxy, crawling and limit values from
                                                            // CommonSettings. That map also fills
                                                            // AutocheckAgentSettings and then overwrites its
                                                            // nested limits, scanner options, proxy and crawling
                                                            // members path by path with ForPath.
                                                            opt.MapFrom(src => src);
                                                        })
                //PM
                .ForMember(s => s.DotNetSettings, opt =>
                                                      {
                                                          // DotNetSettings is mapped when any one of the four
                                                          // flags CSharp, VbNet, FSharp or Kotlin is set,
                                                          // since HasFlag tests each bit separately. For
                                                          // example, ProgrammingLanguages = Java | Kotlin
                                                          // satisfies this check and the Java check, so both
                                                          // DotNetSettings and JavaSettings are filled.
                                                          opt.PreCondition(src =>
                                                              src.CommonSettings != null &&
                                                              (src.CommonSettings.ProgrammingLanguages.HasFlag(Dp.ProgrammingLanguages.CSharp) ||
                                                               src.CommonSettings.ProgrammingLanguages.HasFlag(Dp.ProgrammingLanguages.VbNet)||
                                                               src.CommonSettings.ProgrammingLanguages.HasFlag(Dp.ProgrammingLanguages.FSharp) ||
                                                               src.CommonSettings.ProgrammingLanguages.HasFlag(Dp.ProgrammingLanguages.Kotlin)));
                                                          // Delegates to the DotNetSettings to
                                                          // DotNetSettingsModel map declared further down.
                                                          opt.MapFrom(src => src.DotNetSettings);
                                                      })
                .ForMember(s => s.GoSettings, opt =>
                                                  {
                                                      // Go settings are copied only when the Go flag is
                                                      // present; otherwise GoSettings keeps its default.
                                                      opt.PreCondition(src =>
                                                          src.CommonSettings != null &&
                                                          src.CommonSettings.ProgrammingLanguages.HasFlag(Dp.ProgrammingLanguages.Go));
                                                      // Resolved through the GoSettings to GoSettingsModel
                                                      // map below, which has no overrides and matches
                                                      // members by name.
                                                      opt.MapFrom(src => src.GoSettings);
                                                  })

                .ForMember(s => s.PygrepSettings, opt =>
                                                      {
                                                          // PygrepSettings is gated on the Swift language
                                                          // flag, not on a flag of its own, so enabling Swift
                                                          // is what brings these settings across.
                                                          opt.PreCondition(src =>
                                                              src.CommonSettings != null &&
                                                              src.CommonSettings.ProgrammingLanguages.HasFlag(Dp.ProgrammingLanguages.Swift));
                                                          // Uses the PygrepSettings map below, which moves
                                                          // CustomParameters into PygrepParameters.
                                                          opt.MapFrom(src => src.PygrepSettings);
                                                      })
                .ForMember(s => s.JavaScriptSettings, opt =>
                                                      {
                                                          // JavaScript settings are copied only when the
                                                          // JavaScript flag is set. The nested map renames
                                                          // CustomParameters to JavaScriptParameters.
                                                          opt.PreCondition(src =>
                                                              src.CommonSettings != null &&
                                                              src.CommonSettings.ProgrammingLanguages.HasFlag(Dp.ProgrammingLanguages.JavaScript));
                                                          opt.MapFrom(src => src.JavaScriptSettings);
                                                      })
                .ForMember(s => s.JavaSettings, opt =>
                                                    {
                                                        // Gated on the Java flag alone. The JavaSettings map
                                                        // below copies JavaParameters and JavaVersion and
                                                        // also fills the model's JavaScriptParameters from
                                                        // CustomParameters.
                                                        opt.PreCondition(src =>
                                                            src.CommonSettings != null &&
                                                            src.CommonSettings.ProgrammingLanguages.HasFlag(Dp.ProgrammingLanguages.Java));
                                                        opt.MapFrom(src => src.JavaSettings);
                                                    })
                .ForMember(s => s.JsaDotNetSettings, opt =>
                                                         {
                                                             // JsaDotNet has its own flag and is checked
                                                             // independently of the four flags that control
                                                             // DotNetSettings, so both sections can be filled for
                                                             // one source.
                                                             opt.PreCondition(src =>
                                                                 src.CommonSettings != null &&
                                                                 src.CommonSettings.ProgrammingLanguages.HasFlag(Dp.ProgrammingLanguages.JsaDotNet));
                                                             opt.MapFrom(src => src.JsaDotNetSettings);
                                                         })
                .ForMember(s => s.PhpSettings, opt =>
                                                   {
                                                       // Gated on the PhP flag. When the check passes, the
                                                       // PhpSettings map below renames CustomParameters to
                                                       // PhpParameters.
                                                       opt.PreCondition(src =>
                                                           src.CommonSettings != null &&
                                                           src.CommonSettings.ProgrammingLanguages.HasFlag(Dp.ProgrammingLanguages.PhP));
                                                       opt.MapFrom(src => src.PhpSettings);
                                                   })
                ;

            //Black box scanner
            CreateMap<Messages.DataContracts.ScanSettings.ScanSettings, BlackBoxSettingsBaseModel>()
                .ForMember(s => s.HostAddress, opt => opt.MapFrom(src => src.CommonSettings.WebTargetUrl))
                .ForMember(s => s.ScannerUseProxy, opt => opt.MapFrom(src => src.CommonSettings.WebScanProxy))
                .ForMember(s => s.ProxyPortNumber, opt => opt.MapFrom(src => src.CommonSettings.WebScanProxyPort))
                .ForMember(s => s.RemoteWorkers, opt => opt.MapFrom(src => src.CommonSettings.ExternalScannerPower))
                .ForMember(s => s.UseSiteCrawling, opt => opt.MapFrom(src => src.CommonSettings.UseCrawling))
                .ForMember(s => s.MaxScanDuration, opt => opt.MapFrom(src => src.CommonSettings.WebScanDuration))
                .ForMember(s => s.SimultaneousScansCount, opt => opt.MapFrom(src => src.CommonSettings.WebScanSimultaneousSessionsCount))
                .ForMember(s => s.TotalRequestsThreshold, opt => opt.MapFrom(src => src.CommonSettings.WebScanTotalRequestCount))
                .ForMember(s => s.UseMylSession, opt => opt.MapFrom(src => src.CommonSettings.WebUseSession))
                .ForMember(s => s.RestWithHdr, opt => opt.MapFrom(src => src.CommonSettings.WebScanCrawlingRestApiWithHeaders))
                .ForMember(s => s.FastSiteCrawling, opt => opt.MapFrom(src => src.CommonSettings.WebScanSimpleCrawling))
                .ForMember(s => s.NotScanFilteredHeaders, opt => opt.MapFrom(src => src.CommonSettings.NotScanFilterdHeaders))
                .ForMember(s => s.SkipActiveScanOnFiles, opt => opt.MapFrom(src => src.CommonSettings.WebScanSkipActiveScanOnFiles))
                .ForMember(s => s.MaxFilesPerDir, opt => opt.MapFrom(src => src.CommonSettings.WebScanMaximumFilesCountOnDir))
                .ForMember(s => s.CookieOnlyUrl, opt => opt.MapFrom(src => src.CommonSettings.WebSettingScanCookieOnly))

                // as per AI.Agent.BlackBox.Settings namespace
                .ForMember(s => s.AutocheckAgentSettings, opt => opt.MapFrom(src => src.CommonSettings.AutocheckAgentSettings))

                // as per AI.Agent.BlackBox.Settings.AutocheckAgentSettingsObjects namespace
                .ForPath(s => s.AutocheckAgentSettings.LimitsModel.TotalRequests, opt => opt.MapFrom(src => src.CommonSettings.AutocheckAgentSettings.BlackBoxLimits.TotalRequests))
                .ForPath(s => s.AutocheckAgentSettings.LimitsModel.MaxScans, opt => opt.MapFrom(src => src.CommonSettings.AutocheckAgentSettings.BlackBoxLimits.MaxScans))
                .ForPath(s => s.AutocheckAgentSettings.LimitsModel.MaxDuration, opt => opt.MapFrom(src => src.CommonSettings.AutocheckAgentSettings.BlackBoxLimits.MaxDuration))
                
                .ForPath(s => s.AutocheckAgentSettings.ScannerOptionModel.SettingScanCookieOnly, opt => opt.MapFrom(src => src.CommonSettings.AutocheckAgentSettings.BlackBoxScannerOptions.SettingScanCookieOnly))
                .ForPath(s => s.AutocheckAgentSettings.ScannerOptionModel.ExplicitProject, opt => opt.MapFrom(src => src.CommonSettings.AutocheckAgentSettings.BlackBoxScannerOptions.ExplicitProject))
                .ForPath(s => s.AutocheckAgentSettings.ScannerOptionModel.NotScanFilterdHeaders, opt => opt.MapFrom(src => src.CommonSettings.AutocheckAgentSettings.BlackBoxScannerOptions.NotScanFilterdHeaders))

                .ForPath(s => s.AutocheckAgentSettings.ProxyOnModel.RemoteWorkers, opt => opt.MapFrom(src => src.CommonSettings.AutocheckAgentSettings.BlackBoxProxyOn.RemoteWorkers))
                .ForPath(s => s.AutocheckAgentSettings.ProxyOnModel.ScannerUseProxy, opt => opt.MapFrom(src => src.CommonSettings.AutocheckAgentSettings.BlackBoxProxyOn.UseMyScanAsProxy))
                .ForPath(s => s.AutocheckAgentSettings.ProxyOnModel.ProxyUsesAuth, opt => opt.MapFrom(src => src.CommonSettings.AutocheckAgentSettings.BlackBoxProxyOn.ProxyUsesAuth))
                .ForPath(s => s.AutocheckAgentSettings.ProxyOnModel.BypassAddresses, opt => opt.MapFrom(src => src.CommonSettings.AutocheckAgentSettings.BlackBoxProxyOn.ByPassAddresses))
                .ForPath(s => s.AutocheckAgentSettings.ProxyOnModel.ProxyPortNumber, opt => opt.MapFrom(src => src.CommonSettings.AutocheckAgentSettings.BlackBoxProxyOn.ProxyPort))
                .ForPath(s => s.AutocheckAgentSettings.ProxyOnModel.ProxyHost, opt => opt.MapFrom(src => src.CommonSettings.AutocheckAgentSettings.BlackBoxProxyOn.ProxyServer))
                .ForPath(s => s.AutocheckAgentSettings.ProxyOnModel.ProxyUserName, opt => opt.MapFrom(src => src.CommonSettings.AutocheckAgentSettings.BlackBoxProxyOn.ProxyUsername))
                .ForPath(s => s.AutocheckAgentSettings.ProxyOnModel.ProxyPassword, opt => opt.MapFrom(src => src.CommonSettings.AutocheckAgentSettings.BlackBoxProxyOn.ProxyPassword))

                .ForPath(s => s.AutocheckAgentSettings.CrawlingModel.UseMyl, opt => opt.MapFrom(src => src.CommonSettings.AutocheckAgentSettings.BlackBoxCrawling.SetMyLSession))
                .ForPath(s => s.AutocheckAgentSettings.CrawlingModel.UseSiteCrawling, opt => opt.MapFrom(src => src.CommonSettings.AutocheckAgentSettings.BlackBoxCrawling.EnableSiteCrawling))
                .ForPath(s => s.AutocheckAgentSettings.CrawlingModel.FastSiteCrawling, opt => opt.MapFrom(src => src.CommonSettings.AutocheckAgentSettings.BlackBoxCrawling.FastSiteCrawling))
                .ForPath(s => s.AutocheckAgentSettings.CrawlingModel.CrawlingRests, opt => opt.MapFrom(src => src.CommonSettings.AutocheckAgentSettings.BlackBoxCrawling.CrawlingRests))
                .ForPath(s => s.AutocheckAgentSettings.CrawlingModel.RestWithHdr, opt => opt.MapFrom(src => src.CommonSettings.AutocheckAgentSettings.BlackBoxCrawling.RestWithHdr))
                .ForPath(s => s.AutocheckAgentSettings.CrawlingModel.ExplicitRestUrls, opt => opt.MapFrom(src => src.CommonSettings.AutocheckAgentSettings.BlackBoxCrawling.ExplicitRestUrls))
                .ForPath(s => s.AutocheckAgentSettings.CrawlingModel.MaxFilesPerDir, opt => opt.MapFrom(src => src.CommonSettings.AutocheckAgentSettings.BlackBoxCrawling.MaxFilesPerDir))
                .ForPath(s => s.AutocheckAgentSettings.CrawlingModel.SkipActiveScanOnFiles, opt => opt.MapFrom(src => src.CommonSettings.AutocheckAgentSettings.BlackBoxCrawling.SkipActiveScanOnFiles));

            // Converts a collection of the message-level Scanners enum into a collection of the
            // domain Scanners enum. AutoMapper converts each element with its enum mapping and
            // builds the destination collection.
            CreateMap<ICollection<Ds.Scanners>, ICollection<De.Scanners>>();
            // Has no member options, so SourceCodeSettingsModel is filled purely by matching
            // member names. A member whose names differ between the two types stays at its
            // default.
            CreateMap<Messages.DataContracts.ScanSettings.Settings.SourceCodeSettings, SourceCodeSettingsModel>();
            // The members configured here have the same names on both sides. The explicit options
            // pin each one to its source member, so renaming a destination member would not
            // silently drop the value. LicenseKinds relies on AutoMapper finding a map for the
            // element type of that collection.
            CreateMap<Messages.DataContracts.ScanSettings.Settings.ScaSettings, ScaSettingsModel>()
                .ForMember(scas => scas.CustomParameters, opt => opt.MapFrom(src => src.CustomParameters))
                .ForMember(scas => scas.BuildDependenciesGraph, opt => opt.MapFrom(src => src.BuildDependenciesGraph))
                .ForMember(scas => scas.AutomaticallyFixUnmanagedDependencies, opt => opt.MapFrom(src => src.AutomaticallyFixUnmanagedDependencies))
                .ForMember(scas => scas.CxLegacyPackageFpSuppression, src => src.MapFrom(p => p.CxLegacyPackageFpSuppression))
                .ForMember(scas => scas.ApmLegacyFalsePositivesSuppression, src => src.MapFrom(p => p.ApmLegacyFalsePositivesSuppression))
                .ForMember(scas => scas.LicenseKinds, src => src.MapFrom(s => s.LicenseKinds));
            // Filled by name convention with no overrides.
            CreateMap<Messages.DataContracts.ScanSettings.Settings.BestPracticesSettings, BestPracticesSettingsModel>();
            // Icb is the aliased IisCrawlingSettings contract. Its model is filled by matching
            // member names only.
            CreateMap<Icb, IisCrawlingSettingsModel>();

            // Maps the CommonSettings contract (alias Cs) to CommonSettingsModel (alias Csm). The
            // three severity switches and UseS3Integration are set explicitly; all other members
            // are filled by name convention.
            CreateMap<Cs, Csm>()
                .ForMember(csm => csm.IncludeHighSeverity, mfrom => mfrom.MapFrom(src => src.IncludeHighSeverity))
                .ForMember(csm => csm.IncludeMediumSeverity, mfrom => mfrom.MapFrom(src => src.IncludeMediumSeverity))
                .ForMember(csm => csm.IncludeLowSeverity, mfrom => mfrom.MapFrom(src => src.IncludeLowSeverity))
                .ForMember(csm => csm.UseS3Integration, mfrom => mfrom.MapFrom(src => src.UseS3Integration));

            // Runs inside the constructor, so whatever maps or converters it configures become
            // part of this same profile and of any mapper built from it.
            ConvertProjectScanSettingsEnumsTypeConterters();

            // The DotNetSettings map used by the precondition-gated member above. It has no
            // overrides, so members are matched by name.
            CreateMap<Messages.DataContracts.ScanSettings.Settings.DotNetSettings, DotNetSettingsModel>();

            CreateMap<Messages.DataContracts.ScanSettings.Settings.GoSettings, GoSettingsModel>();

            // CustomParameters on the contract becomes JavaScriptParameters on the model.
            // UsePublicAnalysisMethod is set explicitly, and any other members are matched by
            // name.
            CreateMap<Messages.DataContracts.ScanSettings.Settings.JavaScriptSettings, JavaScriptSettingsModel>()
                .ForMember(m => m.JavaScriptParameters, opt => opt.MapFrom(src => src.CustomParameters))
                .ForMember(m => m.UsePublicAnalysisMethod, opt => opt.MapFrom(src => src.UsePublicAnalysisMethod));

            // Only the parameters member is renamed here, from CustomParameters to
            // PygrepParameters; any remaining members follow name convention.
            CreateMap<Messages.DataContracts.ScanSettings.Settings.PygrepSettings, PygrepSettingsModel>()
                .ForMember(m => m.PygrepParameters, opt => opt.MapFrom(src => src.CustomParameters));

            // Besides JavaParameters and JavaVersion, the model's JavaScriptParameters is taken
            // from the contract's CustomParameters, so any change to that source member affects
            // this field.
            CreateMap<Messages.DataContracts.ScanSettings.Settings.JavaSettings, JavaSettingsModel>()
                .ForMember(m => m.JavaParameters, opt => opt.MapFrom(src => src.JavaParameters))
                .ForMember(m => m.JavaVersion, opt => opt.MapFrom(src => src.JavaVersion))
                .ForMember(m => m.JavaScriptParameters, opt => opt.MapFrom(src => src.CustomParameters))
                .ForMember(m => m.UsePublicAnalysisMethod, opt => opt.MapFrom(src => src.UsePublicAnalysisMethod));

            // Backs the JsaDotNetSettings member of the top-level map and relies only on matching
            // member names.
            CreateMap<Messages.DataContracts.ScanSettings.Settings.JsaDotNetSettings, JsaDotNetSettingsModel>();

            // Follows the same pattern as the JavaScript map: CustomParameters goes into
            // PhpParameters, and UsePublicAnalysisMethod is copied explicitly.
            CreateMap<Messages.DataContracts.ScanSettings.Settings.PhpSettings, PhpSettingsModel>()
                .ForMember(m => m.PhpParameters, opt => opt.MapFrom(src => src.CustomParameters))
                .ForMember(m => m.UsePublicAnalysisMethod, opt => opt.MapFrom(src => src.UsePublicAnalysisMethod));

            // Python settings get their own map, with CustomParameters renamed to
            // PythonParameters. The top-level map above has no precondition for a Python member,
            // so this map applies wherever these contract and model types meet.
            CreateMap<Messages.DataContracts.ScanSettings.Settings.PythonSettings, PythonSettingsModel>()
                .ForMember(m => m.PythonParameters, opt => opt.MapFrom(src => src.CustomParameters))
                .ForMember(m => m.UsePublicAnalysisMethod, opt => opt.MapFrom(src => src.UsePublicAnalysisMethod));

            // Mirrors the Python map for Ruby: CustomParameters becomes RubyParameters and
            // UsePublicAnalysisMethod is copied.
            CreateMap<Messages.DataContracts.ScanSettings.Settings.RubySettings, RubySettingsModel>()
                .ForMember(m => m.RubyParameters, opt => opt.MapFrom(src => src.CustomParameters))
                .ForMember(m => m.UsePublicAnalysisMethod, opt => opt.MapFrom(src => src.UsePublicAnalysisMethod));

            // Maps the PM/taint contract onto the base settings model, moving CustomParameters
            // into PmTaintParameters. The UseTaintAnalysis and UsePmAnalysis switches read for
            // EnabledScanModules come from the contract itself, not from this model.
            CreateMap<Messages.DataContracts.ScanSettings.Settings.PmTaintSettings, PmTaintBaseSettingsModel>()
                .ForMember(m => m.PmTaintParameters, opt => opt.MapFrom(src => src.CustomParameters))
                .ForMember(m => m.UsePublicAnalysisMethod, opt => opt.MapFrom(src => src.UsePublicAnalysisMethod));
        }
    }
}
