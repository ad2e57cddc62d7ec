/*
 * Registers AutoMapper maps that turn issue records into vulnerability view models and, for the
 * full model, back again. A shared base map from IssueStaticBase sets the common members. The maps
 * for IssueVulnerability and IssueWeakness reuse it through IncludeBase and then override or fill
 * members it ignores. Choices that depend on the kind of issue are made inside MapFrom lambdas by
 * testing IssueType.
 */
using AI.Common.Constants.Policy;
using AI.Domain;
using AI.Domain.CiCd.Models.IssueTracker;
using AI.Domain.Models.IssueTracker.Link;
using AI.Domain.ScanSettings.Enums;
using AI.Enterprise.Contracts.Landing.Responses.Projects.Findings.Issue.Shared;
using AI.Enterprise.Mappings.Extensions;
using AI.Enterprise.Mappings.Landing;
using AI.Enterprise.Mappings.Resolvers;
using AI.Enterprise.Models;
using AI.Enterprise.Models.Issue;
using AI.Enterprise.Models.IssueTracker.Link;
using AI.Enterprise.Models.IssueTracker.Link.Statistics;
using AI.Enterprise.Pm.RulesImport.Contracts.V1_1.Responses;
using AI.Enterprise.Pm.RulesImport.Contracts.V2.Responses;
using AI.AppSec.Common.Extensions;
using AutoMapper;
using Messages;
using Messages.DataContracts.Issue;
using Messages.Extensions;
using Messages.DataContracts.Enums.Extensions;
using AI.Enterprise.Models.Pm;
using Messages.DataContracts.Enums;
using Messages.DataContracts.Projects;
using AI.Enterprise.Models.Policies;
using AI.Domain.Landing;
using AI.Enterprise.Mappings.Landing.Vulnerabilities;
using AI.Enterprise.Models.Vulnerabilities;
using AI.Enterprise.Models.Resource.Projects.Findings;
using AI.Enterprise.Models.Resource.Shared;
using AI.Domain.ScanSettings;
using AI.Common.Enums;
using AI.Enterprise.Models.Resource.Policies;
using AI.Enterprise.Models.Resource.Policies.Compliance;
using AI.Enterprise.Mappings.IssueTracker.Link;
using AI.Domain.ScanSettings.Models;
using AI.Common.Enums.Landing;
using AI.Domain.ScanGrpc.Models;
using AI.Common.Enums.Policy;
using AI.Domain.SAST.Vulnerability;
using AI.Enterprise.Models.Issue.Finding;
using AI.Enterprise.Mappings.Landing.Findings;
using AI.Enterprise.Mappings.Landing.Findings.Dast;

namespace AI.Enterprise.Mappings.Projects
{
    public partial class IssueMappingProfile : Profile
    {
        /// <summary>
        /// The maps declared here take effect only once this profile is added to an AutoMapper
        /// configuration, since AutoMapper runs the profile constructor at that point.
        /// </summary>
        public IssueMappingProfile()
        {
            // Members are chosen by IssueType. Taint issues take VulnerableValue from Function,
            // DataFlow issues take it from Source, and all others copy it unchanged. For Type, a
            // PyGrep issue is reported as the string "External", the same as an External issue,
            // and an Sca issue gets "Sca". Weakness issues fill both component fields, Sca issues
            // fill only VulnerableScaComponent, and any other kind leaves both null.
            // HasAdditionalConditions is false for null, empty or whitespace-only text.
            CreateMap<IssueBaseInfo, VulnerabilityModel>()
                .ForMember(dest => dest.VulnerableValue, opt => opt.MapFrom((src, _) =>
                src.IssueType == IssueType.Taint ? src.Function :
                src.IssueType == IssueType.DataFlow ? src.Source :
                src.VulnerableValue))
                .ForMember(dest => dest.Type, opt => opt.MapFrom((src, _) =>
                    src.IssueType == IssueType.Rule ? src.RuleName :
                    src.IssueType == IssueType.Sca ? src.IssueType.ToString() :
                    src.IssueType == IssueType.PyGrep ? IssueType.External.ToString() :
                    src.IssueType == IssueType.External ? IssueType.External.ToString() : src.Type))
                .ForMember(dest => dest.Language, opt => opt.MapFrom(src => src.Language))
                .ForMember(dest => dest.ScanModule, opt => opt.MapFrom(p => p.GetScanModuleType()))
                .ForMember(dest => dest.VulnerableComponent, opt =>
                    opt.MapFrom(p => p.IssueType == IssueType.Weakness
                        ? new VulnerableComponentModel { Component = p.ComponentName, Version = p.ComponentVersion }
                        : null))
                .ForMember(dest => dest.VulnerableScaComponent, opt =>
                    opt.MapFrom(p => p.IssueType == IssueType.Sca || p.IssueType == IssueType.Weakness
                        ? new VulnerableComponentModel { Component = p.ComponentName, Version = p.ComponentVersion }
                        : null))
                .ForMember(dest => dest.HasAdditionalConditions, opt => opt.MapFrom(p => !string.IsNullOrWhiteSpace(p.AdditionalConditions)));

            // Ignored members keep their destination defaults here, and derived maps can supply
            // them. VulnerableCode and ScanMode, for example, are mapped again for
            // IssueVulnerability. BestPlaceToFix is flattened to its Place value, with a null
            // guard so a missing object gives null. On the reverse path, ForPath writes the flat
            // string back into BestPlaceToFix.Place, and StableHash is left unmapped in both
            // directions.
            CreateMap<IssueStaticBase, VulnerabilityFullModel>()
                .ForMember(dest => dest.InternalId, opt => opt.MapFrom(p => p.InternalId))
                .ForMember(dest => dest.Id, opt => opt.MapFrom(p => p.Id))
                .ForMember(dest => dest.ScanId, opt => opt.MapFrom(p => p.ScanResultId))
                .ForMember(dest => dest.JiraTicketLink, opt => opt.MapFrom<JiraTicketResolver>())
                .ForMember(dest => dest.ScanModule, opt => opt.MapFrom(p => IssueExtensions.GetScanModuleType(p)))
                .ForMember(dest => dest.BestPlaceToFix, opt => opt.MapFrom(src => src.BestPlaceToFix == null ? null : src.BestPlaceToFix.Place))
                .ForMember(dest => dest.VulnerableConfiguration, opt => opt.Ignore())
                .ForMember(dest => dest.VulnerableComponent, opt => opt.Ignore())
                .ForMember(dest => dest.VulnerableScaComponent, opt => opt.Ignore())
                .ForMember(dest => dest.YaraMatch, opt => opt.Ignore())
                .ForMember(dest => dest.Blackbox, opt => opt.Ignore())
                .ForMember(dest => dest.PygrepVulnerability, opt => opt.Ignore())
                .ForMember(dest => dest.VulnerableCode, opt => opt.Ignore())
                .ForMember(dest => dest.ScanMode, opt => opt.Ignore())
                .ForMember(dest => dest.StableHash, opt => opt.Ignore())
                .ForMember(dest => dest.Language, opt => opt.MapFrom(src => src.Language.ToProgrammingLanguageNormalizedGroup()))
                .ReverseMap()
                .ForPath(dest => dest.BestPlaceToFix.Place, opt => opt.MapFrom(src => src.BestPlaceToFix))
                .ForPath(dest => dest.StableHash, opt => opt.Ignore());

            // IncludeBase pulls in every member setting from the IssueStaticBase map. The member
            // settings below then replace the base Ignore for ScanMode and VulnerableCode. In
            // reverse, only the two exploit fields are copied back into the nested VulnerableCode.
            CreateMap<IssueVulnerability, VulnerabilityFullModel>()
                .IncludeBase<IssueStaticBase, VulnerabilityFullModel>()
                .ForMember(dest => dest.ScanMode, opt => opt.MapFrom(src => src.ScanMode))
                .ForMember(dest => dest.ScanModule, opt => opt.MapFrom(p => p.GetScanModuleType()))
                .ForMember(dest => dest.Function, opt => opt.MapFrom(src => src.Function))
                .ForMember(dest => dest.VulnerableCode, opt => opt.MapFrom<VulnerableCodeResolver>())
                .ReverseMap()
                .ForPath(dest => dest.VulnerableCode.RequestExploit, opt => opt.MapFrom(src => src.VulnerableCode.RequestExploit))
                .ForPath(dest => dest.VulnerableCode.AutocheckExploit, opt => opt.MapFrom(src => src.VulnerableCode.AutocheckExploit));

            // Exploit is flattened to its Text. AdditionalConditions is copied across as it is.
            CreateMap<IssueVulnerability, VulnerableCodeModel>()
                .ForMember(dest => dest.Exploit, opt => opt.MapFrom(src => src.Exploit.Text))
                .ForMember(dest => dest.AdditionalConditions, opt => opt.MapFrom(src => src.AdditionalConditions));

            // ScanModule is declared again for this source type, so the GetScanModuleType call is
            // bound against IssueWeakness rather than IssueStaticBase. All other members come from
            // the included base map.
            CreateMap<IssueWeakness, VulnerabilityFullModel>()
                .IncludeBase<IssueStaticBase, VulnerabilityFullModel>()
                .ForMember(dest => dest.ScanModule, opt => opt.MapFrom(p => p.GetScanModuleType()));
        }
    }
}
