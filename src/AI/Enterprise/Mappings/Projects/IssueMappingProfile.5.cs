/*
 * Registers AutoMapper maps that convert issue entities, SCA results, update payloads and the flat
 * VulnerabilityFullModel into each other, all from this profile's constructor. Most maps use
 * MemberList.None, so members left unconfigured are skipped rather than failing configuration
 * validation. Conversion between the IssueBase hierarchy and VulnerabilityFullModel dispatches on
 * the IssueType enum one way and on the runtime type the other way. SCA maps are partly created by
 * reflection over the subclasses of IssueScaBase.
 */
using System.Reflection;
using AI.Domain.IssueManagement;
using AI.Domain.Server.Entities;
using AI.Enterprise.Mappings.Common;
using AI.Enterprise.Mappings.Resolvers;
using AI.Enterprise.Models.Common;
using AI.Enterprise.Models.Issue;
using AI.Enterprise.Models.IssueTracker.Link;
using AutoMapper;
using Messages.DataContracts.Enums;
using Messages.DataContracts.Enums.Extensions;
using Messages.DataContracts.Issue;
using Messages.DataContracts.Issue.ScaFingerprintIssues;
using Messages.DataContracts.Issue.SCAIssues;
using Messages.Extensions;
using VulnerableDepedencyLocation = AI.Enterprise.Models.Issue.VulnerableDepedencyLocation;

namespace AI.Enterprise.Mappings.Projects;

public partial class IssueMappingProfile : Profile
{
    #region Constructors

    /// <summary>
    /// All maps must be registered here, because AutoMapper reads a profile's configuration only
    /// when the profile is constructed.
    /// </summary>
    public IssueMappingProfile()
    {
        CreateMap<VulnerabilityFullModel, VulnerabilityModel>(MemberList.None).ReverseMap();
        CreateMap<CodeChunkModel, CodeChunk>(MemberList.None)
            .ReverseMap();
        CreateMap<VulnerableDepedencyLocation, VulnerableLocation>(MemberList.None)
            .ReverseMap();
        // The compact model's Id is the project-scoped issue id, not the update's own Id; the
        // three maps below inherit this rule through IncludeBase.
        CreateMap<IssueUpdateData, IssueCompactModel>(MemberList.None)
            .ForMember(p=>p.Id, opt =>
                opt.MapFrom(src => src.ProjectIssueId));
        CreateMap<IssueUpdateData, BlackboxVulnerabilytyModel>(MemberList.None)
            .IncludeBase<IssueUpdateData, IssueCompactModel>();

        CreateMap<IssueUpdateData, VulnerabilityModel>(MemberList.None)
            .IncludeBase<IssueUpdateData, IssueCompactModel>();

        CreateMap<IssueUpdateData, VulnerabilityIacModel>(MemberList.None)
            .IncludeBase<IssueUpdateData, IssueCompactModel>();

        // Only the code chunk is derived here; the location, source and severity members are
        // ignored and must be filled by the caller if needed.
        CreateMap<IssueVulnerability, VulnerabilityChunk>(MemberList.None)
            .ForMember(p=>p.Chunk, opt => opt.MapFrom(src => src.Code.ToCodeChunk()))
            .ForMember(p => p.Location, opt => opt.Ignore())
            .ForMember(p => p.SourceMethod, opt => opt.Ignore())
            .ForMember(p => p.SourceParameter, opt => opt.Ignore())
            .ForMember(p => p.Severity, opt => opt.Ignore());

        CreateMap<IssueVulnerability, VulnerabilityDataFlow>(MemberList.None)
            .ForMember(p => p.Chunk, opt => opt.MapFrom(src => src.Code.ToCodeChunk()));

        CreateMap<IssueVulnerability, VulnerabilityMetadata>(MemberList.None)
            .ForMember(p => p.ErrorType, opt => opt.MapFrom(src => src.ErrorType))
            .ForMember(p => p.Exploit, opt => opt.MapFrom(src => src.Exploit));

        CreateMap<IssueConfiguration, VulnerabilityConfiguration>(MemberList.None);

        // EffectiveScore prefers BaseScore and falls back to TheoreticalScore, so BaseScore null
        // with TheoreticalScore 7.5 gives 7.5. Metadata is built from the profile's own helper
        // methods without reading the source, then passed through the mapper into
        // VulnerabilityMetadata.
        CreateMap<IssueScaBase, VulnerabilityScaModel>(MemberList.None)
            .ForMember(p => p.Id, opt => opt.MapFrom(src => src.ProjectIssueId))
            .ForMember(p => p.EffectiveScore, opt => opt.MapFrom(src => src.BaseScore ?? src.TheoreticalScore))
            .ForMember(p => p.Metadata, opt =>
                opt.MapFrom((_, _, _, ctx) => ctx.Mapper.Map<VulnerabilityMetadata>(
                    new ScaMetadataModel
                    {
                        Description = GetDescription(),
                        Recommendation = GetRecommendation(),
                        Resources = GetResources(),
                    })))
            .ForMember(p => p.PackageUrl, opt => opt.Ignore())
            .ForMember(p => p.Findings, opt => opt.Ignore())
            .ForMember(p => p.Extensions, opt => opt.Ignore());

        // Same as the IssueScaBase map above, except that Description and Recommendation come from
        // the fingerprint itself; only Resources comes from the helper.
        CreateMap<IssueScaFingerprint, VulnerabilityScaModel>(MemberList.None)
            .ForMember(p => p.Id, opt => opt.MapFrom(src => src.ProjectIssueId))
            .ForMember(p => p.EffectiveScore, opt => opt.MapFrom(src => src.BaseScore ?? src.TheoreticalScore))
            .ForMember(p => p.Metadata, opt =>
                opt.MapFrom((src, _, _, ctx) => ctx.Mapper.Map<VulnerabilityMetadata>(new ScaMetadataModel
                {
                    Description = src.Description,
                    Recommendation = src.Recommendation,
                    Resources = GetResources(),
                })))
            .ForMember(p => p.PackageUrl, opt => opt.Ignore())
            .ForMember(p => p.Findings, opt => opt.Ignore())
            .ForMember(p => p.Extensions, opt=>opt.Ignore());

        // Id becomes a string, Summary and References are read from Metadata, and CVSS stays null
        // when the model has none instead of mapping an empty object. Exploitability and impact
        // scores go through value converters rather than direct copies.
        CreateMap<VulnerabilityScaModel, IssueScaResult>(MemberList.None)
            .ForMember(p => p.Id, opt => opt.MapFrom(src => src.Id.ToString()))
            .ForMember(p => p.VulnerabilityType, opt => opt.MapFrom(src => src.VulnerabilityType))
            .ForMember(p => p.TheoreticalScore, opt => opt.MapFrom(src => src.TheoreticalScore))
            .ForMember(p => p.BaseScore, opt => opt.MapFrom(src => src.BaseScore))
            .ForMember(p => p.IssueSeverity, opt => opt.MapFrom(src => src.Severity))
            .ForMember(p => p.SeverityConfidence, opt => opt.MapFrom(src => src.SeverityConfidence))
            .ForMember(p => p.ExploitabilityScore, opt => opt.ConvertUsing(ConvertExploitabilityScore))
            .ForMember(p => p.ImpactScore, opt => opt.ConvertUsing(ConvertImpactScore))
            .ForMember(p => p.IssueCode, opt => opt.MapFrom(src => src.Code))
            .ForMember(p => p.Summary, opt => opt.MapFrom(src => src.Metadata.Description))
            .ForMember(p => p.CVSS, opt =>
                opt.MapFrom((model, _, _, ctx) => model.CVSS != null
                    ? ctx.Mapper.Map<Cvss>(model.CVSS)
                    : null))
            .ForMember(p => p.DetectionTool, opt => opt.MapFrom(src => src.DetectionMethod.ToDto()))
            .ForMember(p => p.RiskSeverity, opt => opt.Ignore())
            .ForMember(p => p.Cwes, opt => opt.MapFrom((model, _, _, ctx) => ctx.Mapper.Map<List<Cwe>>(model.Cwes)))
            .ForMember(p => p.References, opt => opt.MapFrom(src => src.Metadata.Resources))
            .ForMember(p => p.ExecutionTime, opt => opt.Ignore())
            .ForMember(p => p.StateCode, opt => opt.Ignore());


        // The source type and the base type drive the reflection loop below, which creates one map
        // per concrete SCA issue class.
        var sourceType = typeof(VulnerabilityScaModel);
        var baseType = typeof(IssueScaBase);

        // IsSubclassOf excludes IssueScaBase itself but includes indirect subclasses; abstract
        // classes are filtered out because AutoMapper cannot construct them as destinations.
        var allScaDestinationTypes = Assembly
            .GetAssembly(baseType)
            ?.GetTypes().Where(p => !p.IsAbstract && p.IsSubclassOf(baseType)).ToArray();

        // If the assembly lookup yields null, no per-subclass SCA maps are registered.
        if (allScaDestinationTypes != null)
        {
            foreach (var destination in allScaDestinationTypes)
            {
                // ScaFingerprint is the only type skipped, so no VulnerabilityScaModel map to it
                // is created in this loop.
                if (destination == typeof(ScaFingerprint))
                    continue;
                
                // These maps use MemberList.Destination, so configuration validation reports any
                // destination member left unmapped; the three ignored members are exempt.
                // ReverseMap also registers the mapping from each subclass back to
                // VulnerabilityScaModel.
                CreateMap(sourceType, destination, MemberList.Destination)
                    .ForMember(nameof(IssueSca.Findings), opt => opt.Ignore())
                    .ForMember(nameof(IssueSca.PackageUrl), opt => opt.Ignore())
                    .ForMember(nameof(IssueSca.Extensions), opt => opt.Ignore())
                    .ReverseMap();
            }
        }

        // The exploit is taken from the model's Metadata and passed through the mapper to produce
        // the entity's Exploit.
        CreateMap<VulnerabilityFullModel, IssueVulnerability>(MemberList.None)
            .ForMember(p => p.Exploit, opt => opt.MapFrom((model, _, _, ctx) => ctx.Mapper.Map<Exploit>(model.Metadata.Exploit)))
            .ReverseMap();

        CreateMap<VulnerabilityFullModel, IssueConfiguration>(MemberList.None)
            .ReverseMap();

        // Port information is copied into an array for the entity's Ports member.
        CreateMap<VulnerabilityFullModel, IssueBlackBox>(MemberList.None)
            .ForMember(p => p.Ports, opt => opt.MapFrom(src => src.Metadata.PortInformation.ToArray()))
            .ReverseMap();


        // Pygrep findings keep their scan result id as PluginManifestId and resolve the Jira
        // ticket through JiraTicketResolver. Members for other scan kinds are ignored, and the
        // Pygrep-specific fields are gathered into a nested PygrepVulnerabilityModel.
        CreateMap<IssuePygrep, VulnerabilityFullModel>(MemberList.None)
            .ForMember(p => p.PluginManifestId, opt => opt.MapFrom(p => p.ScanResultId))
            .ForMember(p => p.JiraTicket, opt => opt.MapFrom<JiraTicketResolver>())
            .ForMember(p => p.ScanModuleType, opt => opt.MapFrom(src => src.GetScanModuleType()))
            .ForMember(p => p.Code, opt => opt.Ignore())
            .ForMember(p => p.VulnerableCode, opt => opt.Ignore())
            .ForMember(p => p.VulnerableConfiguration, opt => opt.Ignore())
            .ForMember(p => p.VulnerableComponent, opt => opt.Ignore())
            .ForMember(p => p.VulnerableScaComponent, opt => opt.Ignore())
            .ForMember(p => p.YaraMatch, opt => opt.Ignore())
            .ForMember(p => p.BlackBox, opt => opt.Ignore())
            .ForMember(p => p.ScanMode, opt => opt.Ignore())
            .ForMember(p => p.Cwe, opt => opt.Ignore())
            .ForMember(p => p.CodeChunk, opt =>
                opt.MapFrom((src, _, _, ctx) => ctx.Mapper.Map<CodeChunkModel>(src.VulnerableExpression)))
            .ForMember(p=>p.LanguageGroup, opt => opt.MapFrom(src => src.Language.ToProgrammingLanguageNormalizedGroup()))
            .ForMember(p => p.Pygrep, opt =>
                opt.MapFrom((src, _, _, ctx) => new PygrepVulnerabilityModel
                {
                    TargetRule = src.TargetRule,
                    MetaVars = ctx.Mapper.Map<IReadOnlyCollection<MetaVarModel>>(src.MetaVars),
                    Recommendation = src.Recommendation,
                    Description = src.Description
                }));

        // The reverse of the map above reads the Pygrep fields back out of the nested model,
        // turning MetaVars into an array.
        CreateMap<VulnerabilityFullModel, IssuePygrep>(MemberList.None)
            .ForMember(p => p.TargetRule, opt => opt.MapFrom(src => src.Pygrep.TargetRule))
            .ForMember(p => p.MetaVars, opt =>
                opt.MapFrom((src, _, _, ctx) => ctx.Mapper.Map<MetaVarModel[]>(src.Pygrep.MetaVars)))
            .ForMember(p => p.Recommendation, opt => opt.MapFrom(src => src.Pygrep.Recommendation))
            .ForMember(p => p.Description, opt => opt.MapFrom(src => src.Pygrep.Description));


        // Unlike most maps here this one uses default validation, so every IssueUpdateData member
        // must be mapped. The exploit reference and text are set only when the source is an
        // IssueVulnerability with a non-null Exploit; otherwise both are null.
        CreateMap<IssueBase, IssueUpdateData>()
            .ForMember(p => p.ProjectIssueId, opt => opt.MapFrom(src => src.InternalId))
            .ForMember(p => p.Id, opt => opt.MapFrom(src => src.Id))
            .ForMember(p => p.ExploitReference, opt =>
                opt.MapFrom((src, _) => src is IssueVulnerability { Exploit: not null } i
                    ? i.Exploit.Url
                    : null))
            .ForMember(p => p.ExploitText, opt =>
                opt.MapFrom((src, _) => src is IssueVulnerability { Exploit: not null } i
                    ? i.Exploit.Text
                    : null));

        // Each known IssueType passes the issue back to the mapper. The non-generic source
        // overload resolves by runtime type, so a map registered for the concrete class, such as
        // IssuePygrep, produces the model. An IssueType value outside the listed cases throws
        // ArgumentOutOfRangeException.
        CreateMap<IssueBase, VulnerabilityFullModel>()
            .ConvertUsing((issue, _, ctx) => issue.IssueType switch
            {
                IssueType.Weakness => ctx.Mapper.Map<VulnerabilityFullModel>(issue),
                IssueType.Configuration => ctx.Mapper.Map<VulnerabilityFullModel>(issue),
                IssueType.Fingerprint => ctx.Mapper.Map<VulnerabilityFullModel>(issue),
                IssueType.BlackBox => ctx.Mapper.Map<VulnerabilityFullModel>(issue),
                IssueType.Vulnerability => ctx.Mapper.Map<VulnerabilityFullModel>(issue),
                IssueType.PyGrep => ctx.Mapper.Map<VulnerabilityFullModel>(issue),
                IssueType.FingerprintSca => ctx.Mapper.Map<VulnerabilityFullModel>(issue),
                IssueType.Sca => ctx.Mapper.Map<VulnerabilityFullModel>(issue),
                _ => throw new ArgumentOutOfRangeException()
            });

        // The model's IssueType selects the concrete entity class to build, so an IssueType of
        // PyGrep yields an IssuePygrep through the map defined above. A value outside the listed
        // cases throws ArgumentOutOfRangeException instead of returning a bare IssueBase.
        CreateMap<VulnerabilityFullModel, IssueBase>()
            .ConvertUsing((model, _, ctx) => model.IssueType switch
            {
                IssueType.Vulnerability => ctx.Mapper.Map<IssueVulnerability>(model),
                IssueType.Weakness => ctx.Mapper.Map<IssueWeakness>(model),
                IssueType.Configuration => ctx.Mapper.Map<IssueConfiguration>(model),
                IssueType.Fingerprint => ctx.Mapper.Map<IssueFingerprint>(model),
                IssueType.BlackBox => ctx.Mapper.Map<IssueBlackBox>(model),
                IssueType.PyGrep => ctx.Mapper.Map<IssuePygrep>(model),
                IssueType.FingerprintSca => ctx.Mapper.Map<IssueFingerprintSca>(model),
                IssueType.Sca => ctx.Mapper.Map<IssueSca>(model),
                _ => throw new ArgumentOutOfRangeException(),
            });
    }

    #endregion
}
