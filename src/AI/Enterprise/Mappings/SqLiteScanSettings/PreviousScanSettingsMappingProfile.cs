/*
 * Registers AutoMapper maps that carry settings read through the old settings interfaces into the
 * current ScanSettings contracts. The top-level conversion goes to ScanSettingsConverter. The
 * common and per-language maps rename Is-prefixed flags, ignore members that have no old
 * counterpart, and take pattern lists and mail parameters from the concrete old ScanSettings type.
 * The ICoreSettings map spreads its two renamed members to derived maps, so those members need no
 * per-map setup.
 */
using System.Collections.Generic;
using AutoMapper;
using Messages.AI2;
using Messages.DataContracts.OldScanSettings.Abstract;
using Messages.DataContracts.PmTaint;
using Messages.DataContracts.ScanSettings;
using Messages.DataContracts.ScanSettings.Abstract;
using Messages.DataContracts.ScanSettings.Settings;
using OldScanSettings = Messages.DataContracts.OldScanSettings;

namespace AI.Enterprise.Mappings.SqLiteScanSettings;
public class PreviousScanSettingsMappingProfile : Profile
{
    public PreviousScanSettingsMappingProfile()
    {
        MapScanSettings();
    }

    private void MapScanSettings()
    {
        CreateMap<IScanSettings, ScanSettings>()
            .ConvertUsing<ScanSettingsConverter>();
        // The pattern and mail members cast the source to the concrete old ScanSettings, so this
        // map expects that type behind ICommonSettings; any other implementation fails the cast
        // when mapped. ProgrammingLanguages comes from the old single ProgrammingLanguage value.
        CreateMap<ICommonSettings, CommonSettings>()
            .ForMember(dest => dest.ProgrammingLanguages, opt => opt.MapFrom<ProgrammingLanguage>(src => src.ProgrammingLanguage))
            .ForMember(dest => dest.DisabledPatterns, opt => opt.MapFrom<IList<string>>(src => ((OldScanSettings.ScanSettings)src).DisabledPatterns))
            .ForMember(dest => dest.EnabledPatterns, opt => opt.MapFrom<IList<string>>(src => ((OldScanSettings.ScanSettings)src).EnabledPatterns))
            .ForMember(dest => dest.ReportMailSenderParameters, opt => opt.MapFrom<ReportMailSenderParameters>(src => ((OldScanSettings.ScanSettings)src).ReportMailSenderParameters))
            .ForMember(dest => dest.JsaScriptingFolder, opt => opt.Ignore());

        CreateMap<IBlackBoxSettings, BlackBoxSettings>();
        CreateMap<ICSharpSettings, DotNetSettings>()
            .ForMember(dest => dest.DownloadDependencies, opt => opt.MapFrom<bool>(src => src.IsDownloadDependencies));

        // JSA and taint analysis are switched on for every mapped JavaScript settings object,
        // whatever the old settings held.
        CreateMap<IJavaScriptSettings, JavaScriptSettings>()
            .ForMember(dest => dest.DownloadDependencies, opt => opt.MapFrom<bool>(src => src.IsDownloadDependencies))
            .ForMember(dest => dest.UseJsaAnalysis, opt => opt.MapFrom<bool>(src => true))
            .ForMember(dest => dest.UseTaintAnalysis, opt => opt.MapFrom<bool>(src => true));

        // DependenciesPath has no old source and is ignored, so it keeps the destination's
        // default.
        CreateMap<IJavaSettings, JavaSettings>()
            .ForMember(dest => dest.UnpackUserPackages, opt => opt.MapFrom<bool>(src => src.IsUnpackUserPackages))
            .ForMember(dest => dest.DownloadDependencies, opt => opt.MapFrom<bool>(src => src.IsDownloadDependencies))
            .ForMember(dest => dest.DependenciesPath, opt => opt.Ignore());

        CreateMap<IPhpSettings, PhpSettings>()
            .ForMember(dest => dest.DownloadDependencies, opt => opt.MapFrom<bool>(src => src.IsDownloadDependencies));

        CreateMap<IPmTaintSettings, PmTaintSettings>();

        // DependenciesPath is ignored here too, so it keeps the destination's default.
        CreateMap<IPythonSettings, PythonSettings>()
            .ForMember(dest => dest.DownloadDependencies, opt => opt.MapFrom<bool>(src => src.IsDownloadDependencies))
            .ForMember(dest => dest.DependenciesPath, opt => opt.Ignore());
        // IncludeAllDerived applies these two member renames to any map whose source and
        // destination derive from ISourceScanSettings and ICoreSettings.
        CreateMap<ISourceScanSettings, ICoreSettings>()
            .ForMember(dest => dest.UsePublicAnalysisMethod, opt => opt.MapFrom<bool>(src => src.IsUsePublicAnalysisMethod))
            .ForMember(dest => dest.UseEntryPointAnalysisMethod, opt => opt.MapFrom<bool>(src => src.IsUseEntryAnalysisPoint))
            .IncludeAllDerived();
    }
}
