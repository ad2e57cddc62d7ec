/*
 * Registers AutoMapper maps that copy each scan settings contract (common, black-box and
 * per-language) into its telemetry counterpart by matching member names. The top-level
 * ScanSettings map converts its nested settings members through the other maps here, so all of
 * them must be in one mapper configuration.
 */
using Messages.DataContracts.ScanSettings;
using Messages.DataContracts.ScanSettings.Settings;
using Messages.DataContracts.Telemetry;
using AutoMapper;

namespace AI.Enterprise.Mappings
{
    public class ScanSettingsTelemetryProfile : Profile
    {
        public ScanSettingsTelemetryProfile()
        {
            MapScanSettingsTelemetry();
        }

        private void MapScanSettingsTelemetry()
        {
            CreateMap<CommonSettings, CommonSettingsTelemetry>();
            CreateMap<BlackBoxSettings, BlackBoxSettingsTelemetry>();
            CreateMap<GoSettings, GoSettingsTelemetry>();
            CreateMap<DotNetSettings, DotNetSettingsTelemetry>();
            CreateMap<JavaScriptSettings, JavaScriptSettingsTelemetry>();
            CreateMap<JavaSettings, JavaSettingsTelemetry>();
            CreateMap<PhpSettings, PhpSettingsTelemetry>();
            CreateMap<PmTaintSettings, PmTaintSettingsTelemetry>();
            CreateMap<PythonSettings, PythonSettingsTelemetry>();
            CreateMap<RubySettings, RubySettingsTelemetry>();
            CreateMap<PygrepSettings, PygrepSettingsTelemetry>();
            // DotNetSettings is converted through the context's mapper at map time, and
            // PygrepSettings through the map from its same-named source member; both rely on the
            // nested maps above.
            CreateMap<ScanSettings, ScanSettingsTelemetry>()
                .ForMember(x => x.DotNetSettings, opt => opt.MapFrom((src, _, _, ctx) => ctx.Mapper.Map<DotNetSettingsTelemetry>(src.DotNetSettings)))
                .ForMember(x => x.PygrepSettings, opt => opt.MapFrom(x => x.PygrepSettings));
        }
    }
}
