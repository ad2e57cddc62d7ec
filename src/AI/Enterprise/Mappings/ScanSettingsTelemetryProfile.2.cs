/*
 * Registers AutoMapper maps that turn the common and per-language scan settings into their
 * telemetry types. The ScanSettings map builds on the per-language maps above it, resolving nested
 * members through the context's mapper.
 */
using AutoMapper;
using Messages.DataContracts.ScanSettings;
using Messages.DataContracts.ScanSettings.Settings;
using Messages.DataContracts.Telemetry;

namespace AI.Enterprise.Mappings;

public class ScanSettingsTelemetryProfile : Profile
{
    public ScanSettingsTelemetryProfile()
    {
        MapScanSettingsTelemetry();
    }

    private void MapScanSettingsTelemetry()
    {
        //mapping
        CreateMap<CommonSettings, CommonSettingsTelemetry>();
        CreateMap<BlackBoxSettings, BlackBoxSettingsTelemetry>();
        CreateMap<DotNetSettings, DotNetSettingsTelemetry>();
        CreateMap<GoSettings, GoSettingsTelemetry>();
        // JsaDotNetSettings maps into the same DotNetSettingsTelemetry type, so the ScanSettings
        // map below can fall back to it.
        CreateMap<JsaDotNetSettings, DotNetSettingsTelemetry>();
        CreateMap<JavaScriptSettings, JavaScriptSettingsTelemetry>();
        CreateMap<JavaSettings, JavaSettingsTelemetry>();
        CreateMap<PhpSettings, PhpSettingsTelemetry>();
        CreateMap<PmTaintSettings, PmTaintSettingsTelemetry>();
        CreateMap<PythonSettings, PythonSettingsTelemetry>();
        CreateMap<RubySettings, RubySettingsTelemetry>();
        CreateMap<PygrepSettings, PygrepSettingsTelemetry>();
        // DotNetSettings is used when set; otherwise JsaDotNetSettings fills the same telemetry
        // member. For example, a scan that has only JsaDotNetSettings still reports .NET
        // telemetry.
        CreateMap<ScanSettings, ScanSettingsTelemetry>()
            .ForMember(x => x.DotNetSettings, opt => opt.MapFrom((src, _, _, ctx) =>
                src?.DotNetSettings == null ? ctx.Mapper.Map<DotNetSettingsTelemetry>(src?.JsaDotNetSettings) :
                ctx.Mapper.Map<DotNetSettingsTelemetry>(src.DotNetSettings)))
            .ForMember(x => x.PygrepSettings, opt => opt.MapFrom(x => x.PygrepSettings));
    }
}
