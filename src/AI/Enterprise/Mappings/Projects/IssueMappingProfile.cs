/*
 * Registers AutoMapper maps that turn the domain's issue types into the flat
 * VulnerabilityFullModel and related models, and turn those models back into domain issues and
 * update commands. Most issue kinds keep their scan details under VulnerableCode, so their maps
 * lift those members to the top of the model and push them back down, either through ReverseMap or
 * through an explicit inverse map. Two ConvertUsing maps on IssueBase act as dispatchers that hand
 * the work to the map for the issue's concrete type, so callers holding only an IssueBase still
 * get kind-specific mapping. Nothing here runs until a MapperConfiguration built from this profile
 * is used.
 */
using AI.Domain.Issue;
using AI.Enterprise.Mappings.Projects;
using AI.Enterprise.Mappings.Converters;
using AI.Enterprise.Models.Issue;
using AI.Enterprise.Models.IssueDescription;
using AutoMapper;
using Messages.DataContracts.Issue;
using Messages.DataContracts.Issue.Rvp;
using AI.Domain.IssueTracker;
using AI.Enterprise.Models.IssueTracker.Link;
using Messages.DataContracts.Description.Common;
using AI.Domain.ScanSettings.Enums;
using AI.Enterprise.Models.Issues;
using Messages.DataContracts.Issue.Sca;
using AI.Domain.UpdateIssue;
using AI.Enterprise.Models.UpdateIssue;
using ChangeIssuesApprovalStateByHashIdModel = AI.Enterprise.Contracts.Model.ChangeIssuesApprovalStateByHashIdModel;

namespace AI.Enterprise.Mappings.Projects
{
    /// <summary>
    /// Profile subclass, so AutoMapper reads its maps when a configuration adds this profile. It
    /// holds no state beyond those maps.
    /// </summary>
    public class IssueMappingProfile : Profile
    {
        /// <summary>
        /// All maps are declared in the constructor because AutoMapper reads a profile's
        /// configuration when it creates the profile.
        /// </summary>
        public IssueMappingProfile()
        {
            // Flattens members that IssueBaseInfo keeps on VulnerableCode onto VulnerabilityModel.
            // Each source is a plain member chain, so ReverseMap turns it into a path write:
            // mapping a model back fills VulnerableCode.Type, VulnerableCode.Language and the
            // rest, not top-level members. Expression-based MapFrom is null-tolerant, so an issue
            // without VulnerableCode yields default values rather than an exception.
            CreateMap<IssueBaseInfo, VulnerabilityModel>()
                .ForMember(x => x.VulnerableValue, opt => opt.MapFrom(src => src.VulnerableCode.VulnerableValue))
                .ForMember(x => x.Type, opt => opt.MapFrom(src => src.VulnerableCode.Type))
                .ForMember(x => x.ScanModule, opt => opt.MapFrom(src => src.VulnerableCode.ScanModule))
                .ForMember(x => x.VulnerableComponent, opt => opt.MapFrom(src => src.VulnerableCode.VulnerableComponent))
                .ForMember(x => x.VulnerableScaComponent, opt => opt.MapFrom(src => src.VulnerableCode.VulnerableScaComponent))
                .ForMember(x => x.HasAdditionalConditions, opt => opt.MapFrom(src => src.VulnerableCode.HasAdditionalConditions))
                .ForMember(dest => dest.Language, opt => opt.MapFrom(src => src.VulnerableCode.Language))
                .ReverseMap();

            // No member options are set, so TextSegment and CodeChunkModel are paired by matching
            // member names in both directions.
            CreateMap<TextSegment, CodeChunkModel>()
                .ReverseMap();

            // Two-way map for the nested link object that the JiraTicketLink member rules below
            // rely on.
            CreateMap<JiraTicketLink, JiraTicketLinkModel>()
                .ReverseMap();

            // Base map for static issues, with an identity swap: the model's Id comes from
            // InternalId and its Hash from the domain Id. An issue with InternalId X and Id H
            // therefore becomes a model with Id X and Hash H, and the reversed chains restore
            // both. BestPlaceToFix is flattened to its Place member. IncludeAllDerived on both
            // sides lets the maps of derived issue types inherit these rules. On the way back, the
            // ForPath calls write the model's whole BestPlaceToFix into Place and copy its Type
            // into BestPlaceToFix.Type.
            CreateMap<IssueStaticBase, VulnerabilityFullModel>()
                .ForMember(x => x.Id, opt => opt.MapFrom(src => src.InternalId))
                .ForMember(x => x.Hash, opt => opt.MapFrom(src => src.Id))
                .ForMember(x => x.ScanResultId, opt => opt.MapFrom(src => src.ScanResultId))
                .ForMember(x => x.JiraTicketLink, opt => opt.MapFrom(src => src.JiraTicketLink))
                .ForMember(x => x.ScanModule, opt => opt.MapFrom(src => src.ScanModule))
                .ForMember(x => x.BestPlaceToFix, opt => opt.MapFrom(src => src.BestPlaceToFix.Place))
                .ForMember(x => x.VulnerableConfiguration, opt => opt.MapFrom(src => src.VulnerableConfiguration))
                .ForMember(x => x.VulnerableComponent, opt => opt.MapFrom(src => src.VulnerableComponent))
                .ForMember(x => x.VulnerableScaComponent, opt => opt.MapFrom(src => src.VulnerableScaComponent))
                .ForMember(x => x.YaraMatch, opt => opt.MapFrom(src => src.YaraMatch))
                .ForMember(x => x.BlackBox, opt => opt.MapFrom(src => src.BlackBox))
                .ForMember(x => x.Pygrep, opt => opt.MapFrom(src => src.Pygrep))
                .ForMember(x => x.VulnerableCode, opt => opt.MapFrom(src => src.VulnerableCode))
                .ForMember(x => x.ScanMode, opt => opt.MapFrom(src => src.ScanMode))
                .ForMember(x => x.Function, opt => opt.MapFrom(src => src.Function))
                .ForMember(dest => dest.Language, opt => opt.MapFrom(src => src.VulnerableCode.Language))
                .IncludeAllDerived()
                .ReverseMap()
                .ForPath(x => x.BestPlaceToFix.Place, opt => opt.MapFrom(src => src.BestPlaceToFix))
                .ForPath(x => x.BestPlaceToFix.Type, opt => opt.MapFrom(src => src.BestPlaceToFix.Type))
                .IncludeAllDerived();

            // IssueVulnerability reads scan mode, module and function from VulnerableCode. On the
            // way back, the ForPath rules create Exploit and AutocheckExploit as needed and set
            // only their Text from the model's Exploit and AutocheckExploit. IncludeMembers lets
            // members of the model's VulnerableCode also fill IssueVulnerability members. That
            // relies on the VulnerableCodeModel-to-IssueVulnerability map produced by the next
            // map's ReverseMap.
            CreateMap<IssueVulnerability, VulnerabilityFullModel>()
                .ForMember(dest => dest.ScanMode, opt => opt.MapFrom(src => src.VulnerableCode.ScanMode))
                .ForMember(x => x.ScanModule, opt => opt.MapFrom(src => src.VulnerableCode.ScanModule))
                .ForMember(x => x.Function, opt => opt.MapFrom(src => src.VulnerableCode.Function))
                .ForMember(x => x.VulnerableCode, opt => opt.MapFrom(src => src.VulnerableCode))
                .ReverseMap()
                .ForPath(x => x.Exploit.Text, opt => opt.MapFrom(src => src.Exploit))
                .ForPath(x => x.AutocheckExploit.Text, opt => opt.MapFrom(src => src.AutocheckExploit))
                .IncludeMembers(x => x.VulnerableCode);

            // Used for the model's nested VulnerableCode. RequestExploit and Condition are taken
            // from the Text of their objects and passed through EmptyIfNullOrWhiteSpace. These
            // sources end in a method call rather than a plain member chain, so ReverseMap builds
            // no write-back paths for them.
            CreateMap<IssueVulnerability, VulnerableCodeModel>()
                .ForMember(x => x.RequestExploit, opt => opt.MapFrom(src => src.RequestExploit.Text.EmptyIfNullOrWhiteSpace()))
                .ForMember(x => x.Condition, opt => opt.MapFrom(src => src.Condition.Text.EmptyIfNullOrWhiteSpace()))
                .ReverseMap();

            // Weakness issues take only ScanModule from VulnerableCode and match everything else
            // by name. ReverseMap writes ScanModule back into VulnerableCode.ScanModule.
            CreateMap<IssueWeakness, VulnerabilityFullModel>()
                .ForMember(x => x.ScanModule, opt => opt.MapFrom(src => src.VulnerableCode.ScanModule))
                .ForMember(x => x.JiraTicketLink, opt => opt.MapFrom(src => src.JiraTicketLink))
                .ReverseMap();

            // IncludeBase makes IssueConfiguration inherit the IssueStaticBase rules, including
            // the Id/Hash swap and the BestPlaceToFix flattening. Its own Function rule takes
            // precedence over the inherited one, so Function comes from VulnerableCode.Function
            // rather than from the issue's top-level Function.
            CreateMap<IssueConfiguration, VulnerabilityFullModel>()
                .ForMember(x => x.Function, opt => opt.MapFrom(src => src.VulnerableCode.Function))
                .ForMember(x => x.VulnerableConfiguration, opt => opt.MapFrom(src => src.VulnerableConfiguration))
                .IncludeBase<IssueStaticBase, VulnerabilityFullModel>()
                .ReverseMap();

            // Fingerprint issues keep the component object as VulnerableComponent in the model.
            // The reverse side also copies the component's Name, Version and FingerprintIds into
            // the domain issue's top-level ComponentName, ComponentVersion and FingerprintIds, so
            // after a round trip both the nested component and the flat fields are filled.
            CreateMap<IssueFingerprint, VulnerabilityFullModel>()
                .ForMember(x => x.Type, opt => opt.MapFrom(src => src.VulnerableCode.Type))
                .ForMember(x => x.VulnerableComponent, opt => opt.MapFrom(src => src.VulnerableComponent))
                .ReverseMap()
                .ForMember(x => x.ComponentName, opt => opt.MapFrom(src => src.VulnerableComponent.Name))
                .ForMember(x => x.ComponentVersion, opt => opt.MapFrom(src => src.VulnerableComponent.Version))
                .ForMember(x => x.FingerprintIds, opt => opt.MapFrom(src => src.VulnerableComponent.FingerprintIds));

            // One-way CVSS map into the model, with renamed members: Level becomes Severity,
            // Vector becomes BaseVector, and Score becomes BaseScore after ToMaxPrecision. The
            // inverse is declared separately below because the score needs its own conversion
            // back.
            CreateMap<ScaCvssData, CvssModel>()
                .ForMember(x => x.Severity, opt => opt.MapFrom(src => src.Level))
                .ForMember(x => x.BaseScore, opt => opt.MapFrom(src => src.Score.ToMaxPrecision()))
                .ForMember(x => x.BaseVector, opt => opt.MapFrom(src => src.Vector));

            // Builds the OSV model. References become the Sources list through ToSourceList, and
            // Details is run through ToTrimedTextForHtmlPreserveTabs into DescriptionMarkdown.
            // Cvss is paired with CvssItems, with the CVSS maps on either side of this one.
            CreateMap<PtOsvData, PtOsvModel>()
                .ForMember(x => x.Summary, opt => opt.MapFrom(src => src.Summary))
                .ForMember(x => x.Sources, opt => opt.MapFrom(src => src.References.ToSourceList()))
                .ForMember(x => x.CvssItems, opt => opt.MapFrom(src => src.Cvss))
                .ForMember(x => x.DescriptionMarkdown, opt => opt.MapFrom(src => src.Details.ToTrimedTextForHtmlPreserveTabs()));

            // Inverse of the CVSS map: BaseScore goes through ToMaxPrecision and then ParseToFloat
            // to become Score, and BaseVector returns to Vector.
            CreateMap<CvssModel, ScaCvssData>()
                .ForMember(x => x.Score, opt => opt.MapFrom(src => src.BaseScore.ToMaxPrecision().ParseToFloat()))
                .ForMember(x => x.Vector, opt => opt.MapFrom(src => src.BaseVector));

            // Inverse of the OSV map, but not a mirror of it. Sources are turned into Aliases
            // through ToAliasesList rather than back into References. DescriptionMarkdown is
            // copied to Details as it is, without reversing the trimming applied on the way in.
            CreateMap<PtOsvModel, PtOsvData>()
                .ForMember(x => x.Aliases, opt => opt.MapFrom(src => src.Sources.ToAliasesList()))
                .ForMember(x => x.Cvss, opt => opt.MapFrom(src => src.CvssItems))
                .ForMember(x => x.Details, opt => opt.MapFrom(src => src.DescriptionMarkdown));

            // Type and BestPlaceToFix come from VulnerableCode. There is no ReverseMap: the
            // inverse is the explicit map below, because the domain type stores the component's
            // fields as top-level members.
            CreateMap<IssueFingerprintSca, VulnerabilityFullModel>()
                .ForMember(x => x.Type, opt => opt.MapFrom(src => src.VulnerableCode.Type))
                .ForMember(x => x.BestPlaceToFix, opt => opt.MapFrom(src => src.VulnerableCode.Place))
                .ForMember(x => x.VulnerableScaComponent, opt => opt.MapFrom(src => src.VulnerableScaComponent));

            // Flattens the model's VulnerableScaComponent into the issue's top-level component
            // fields. FingerprintIds is set in AfterMap, which runs after member mapping, so the
            // result of ToReadOnlyCollectionOrEmpty replaces anything name matching put there. The
            // MapFrom expressions tolerate a null component, but the AfterMap lambda reads
            // src.VulnerableScaComponent directly, so this map expects the component to be
            // present.
            CreateMap<VulnerabilityFullModel, IssueFingerprintSca>()
                .ForMember(x => x.ComponentName, opt => opt.MapFrom(src => src.VulnerableScaComponent.Name))
                .ForMember(x => x.ComponentVersion, opt => opt.MapFrom(src => src.VulnerableScaComponent.Version))
                .ForMember(x => x.Licenses, opt => opt.MapFrom(src => src.VulnerableScaComponent.Licenses))
                .ForMember(x => x.PtOsvs, opt => opt.MapFrom(src => src.VulnerableScaComponent.Cvss))
                .ForMember(x => x.ScanAppType, opt => opt.MapFrom(src => src.VulnerableScaComponent.ScanAppType))
                .ForMember(x => x.RelativeFilePath, opt => opt.MapFrom(src => src.VulnerableScaComponent.RelativeFilePath))
                .ForMember(x => x.RvpPvo, opt => opt.MapFrom(src => src.VulnerableScaComponent.RvpPvo))
                .ForMember(x => x.IsOldInScanResultId, opt => opt.MapFrom(src => src.VulnerableScaComponent.IsOldInScanResultId))
                .ForMember(x => x.GroupId, opt => opt.MapFrom(src => src.VulnerableScaComponent.GroupId))
                .ForMember(x => x.IsNewInScanResultId, opt => opt.MapFrom(src => src.VulnerableScaComponent.IsNewInScanResultId))
                .ForMember(x => x.LinkedTickets, opt => opt.MapFrom(src => src.VulnerableScaComponent.LinkedTickets))
                .ForMember(x => x.ConvertPathForHash, opt => opt.MapFrom(src => src.VulnerableScaComponent.ConvertPathForHash))
                .ForMember(x => x.SanitizePathInString, opt => opt.MapFrom(src => src.VulnerableScaComponent.SanitizePathInString))
                .ForMember(x => x.IgnoreLineNumbersOnDiff, opt => opt.MapFrom(src => src.VulnerableScaComponent.IgnoreLineNumbersOnDiff))
                .ForMember(x => x.IgnoreAdditionalConditionOnDiff, opt => opt.MapFrom(src => src.VulnerableScaComponent.IgnoreAdditionalConditionOnDiff))
                .AfterMap((src, dest) => dest.FingerprintIds = src.VulnerableScaComponent.FingerprintIds.ToReadOnlyCollectionOrEmpty());

            // SCA issues lift Type, ScanMode, ScanModule and the SCA component out of
            // VulnerableCode; the inverse is the explicit map below.
            CreateMap<IssueSca, VulnerabilityFullModel>()
                .ForMember(x => x.Type, opt => opt.MapFrom(src => src.VulnerableCode.Type))
                .ForMember(x => x.ScanMode, opt => opt.MapFrom(src => src.VulnerableCode.ScanMode))
                .ForMember(x => x.ScanModule, opt => opt.MapFrom(src => src.VulnerableCode.ScanModule))
                .ForMember(x => x.VulnerableScaComponent, opt => opt.MapFrom(src => src.VulnerableCode.VulnerableScaComponent));

            // Uses the same field list as the fingerprint SCA inverse, plus EntryPoint from the
            // component's Place and StackTrace from its Chunks, and the same AfterMap rule for
            // FingerprintIds. When a component field is added, keep both lists in step.
            CreateMap<VulnerabilityFullModel, IssueSca>()
                .ForMember(x => x.ComponentName, opt => opt.MapFrom(src => src.VulnerableScaComponent.Name))
                .ForMember(x => x.ComponentVersion, opt => opt.MapFrom(src => src.VulnerableScaComponent.Version))
                .ForMember(x => x.Licenses, opt => opt.MapFrom(src => src.VulnerableScaComponent.Licenses))
                .ForMember(x => x.PtOsvs, opt => opt.MapFrom(src => src.VulnerableScaComponent.Cvss))
                .ForMember(x => x.ScanAppType, opt => opt.MapFrom(src => src.VulnerableScaComponent.ScanAppType))
                .ForMember(x => x.EntryPoint, opt => opt.MapFrom(src => src.VulnerableScaComponent.Place))
                .ForMember(x => x.StackTrace, opt => opt.MapFrom(src => src.VulnerableScaComponent.Chunks))
                .ForMember(x => x.RelativeFilePath, opt => opt.MapFrom(src => src.VulnerableScaComponent.RelativeFilePath))
                .ForMember(x => x.RvpPvo, opt => opt.MapFrom(src => src.VulnerableScaComponent.RvpPvo))
                .ForMember(x => x.IsOldInScanResultId, opt => opt.MapFrom(src => src.VulnerableScaComponent.IsOldInScanResultId))
                .ForMember(x => x.GroupId, opt => opt.MapFrom(src => src.VulnerableScaComponent.GroupId))
                .ForMember(x => x.IsNewInScanResultId, opt => opt.MapFrom(src => src.VulnerableScaComponent.IsNewInScanResultId))
                .ForMember(x => x.LinkedTickets, opt => opt.MapFrom(src => src.VulnerableScaComponent.LinkedTickets))
                .ForMember(x => x.ConvertPathForHash, opt => opt.MapFrom(src => src.VulnerableScaComponent.ConvertPathForHash))
                .ForMember(x => x.SanitizePathInString, opt => opt.MapFrom(src => src.VulnerableScaComponent.SanitizePathInString))
                .ForMember(x => x.IgnoreLineNumbersOnDiff, opt => opt.MapFrom(src => src.VulnerableScaComponent.IgnoreLineNumbersOnDiff))
                .ForMember(x => x.IgnoreAdditionalConditionOnDiff, opt => opt.MapFrom(src => src.VulnerableScaComponent.IgnoreAdditionalConditionOnDiff))
                .AfterMap((src, dest) => dest.FingerprintIds = src.VulnerableScaComponent.FingerprintIds.ToReadOnlyCollectionOrEmpty());

            // YARA issues lift Type from VulnerableCode and keep YaraMatch as it is; ReverseMap
            // sends Type back into VulnerableCode.Type.
            CreateMap<IssueYaraMatch, VulnerabilityFullModel>()
                .ForMember(x => x.Type, opt => opt.MapFrom(src => src.VulnerableCode.Type))
                .ForMember(x => x.YaraMatch, opt => opt.MapFrom(src => src.YaraMatch))
                .ReverseMap();

            // Black-box issues include the IssueBase map and then spell out every member. This
            // includes the same Id/Hash swap as the static base map, with Place, Function,
            // ScanMode and the component members taken from VulnerableCode. ReverseMap turns each
            // of these member chains into a write back to the same location.
            CreateMap<IssueBlackBox, VulnerabilityFullModel>()
                .IncludeBase<IssueBase, VulnerabilityFullModel>()
                .ForMember(dest => dest.Language, opt => opt.MapFrom(src => src.VulnerableCode.Language))
                .ForMember(x => x.ScanModule, opt => opt.MapFrom(src => src.VulnerableCode.ScanModule))
                .ForMember(x => x.VulnerableCode, opt => opt.MapFrom(src => src.VulnerableCode))
                .ForMember(x => x.Function, opt => opt.MapFrom(src => src.VulnerableCode.Function))
                .ForMember(x => x.ScanMode, opt => opt.MapFrom(src => src.VulnerableCode.ScanMode))
                .ForMember(x => x.BestPlaceToFix, opt => opt.MapFrom(src => src.VulnerableCode.Place))
                .ForMember(x => x.VulnerableComponent, opt => opt.MapFrom(src => src.VulnerableCode.VulnerableComponent))
                .ForMember(x => x.VulnerableScaComponent, opt => opt.MapFrom(src => src.VulnerableCode.VulnerableScaComponent))
                .ForMember(x => x.Id, opt => opt.MapFrom(src => src.InternalId))
                .ForMember(x => x.Hash, opt => opt.MapFrom(src => src.Id))
                .ForMember(x => x.ScanResultId, opt => opt.MapFrom(src => src.ScanResultId))
                .ForMember(x => x.VulnerableConfiguration, opt => opt.MapFrom(src => src.VulnerableConfiguration))
                .ForMember(x => x.VulnerableExpression, opt => opt.MapFrom(src => src.VulnerableExpression))
                .ForMember(x => x.YaraMatch, opt => opt.MapFrom(src => src.YaraMatch))
                .ForMember(x => x.BlackBox, opt => opt.MapFrom(src => src.BlackBox))
                .ForMember(x => x.Pygrep, opt => opt.MapFrom(src => src.Pygrep))
                .ForMember(x => x.JiraTicketLink, opt => opt.MapFrom(src => src.JiraTicketLink))
                .ReverseMap();

            // Pygrep issues take nearly all their detail from VulnerableCode, including the Pygrep
            // data itself. Besides reversing those chains, the reverse map copies TargetRule,
            // MetaVars, Recommendation and Description out of the model's Pygrep onto the issue's
            // top-level members. MetaVars relies on the MetaVar map that follows.
            CreateMap<IssuePygrep, VulnerabilityFullModel>()
                .ForMember(x => x.Id, opt => opt.MapFrom(src => src.InternalId))
                .ForMember(x => x.Hash, opt => opt.MapFrom(src => src.Id))
                .ForMember(x => x.ScanResultId, opt => opt.MapFrom(src => src.ScanResultId))
                .ForMember(x => x.JiraTicketLink, opt => opt.MapFrom(src => src.JiraTicketLink))
                .ForMember(x => x.ScanModule, opt => opt.MapFrom(src => src.VulnerableCode.ScanModule))
                .ForMember(x => x.BestPlaceToFix, opt => opt.MapFrom(src => src.VulnerableCode.Place))
                .ForMember(x => x.VulnerableConfiguration, opt => opt.MapFrom(src => src.VulnerableCode.VulnerableConfiguration))
                .ForMember(x => x.VulnerableComponent, opt => opt.MapFrom(src => src.VulnerableCode.VulnerableComponent))
                .ForMember(x => x.YaraMatch, opt => opt.MapFrom(src => src.VulnerableCode.YaraMatch))
                .ForMember(x => x.BlackBox, opt => opt.MapFrom(src => src.VulnerableCode.BlackBox))
                .ForMember(x => x.VulnerableCode, opt => opt.MapFrom(src => src.VulnerableCode))
                .ForMember(x => x.ScanMode, opt => opt.MapFrom(src => src.VulnerableCode.ScanMode))
                .ForMember(x => x.Function, opt => opt.MapFrom(src => src.VulnerableCode.Function))
                .ForMember(x => x.VulnerableScaComponent, opt => opt.MapFrom(src => src.VulnerableCode.VulnerableScaComponent))
                .ForMember(x => x.VulnerableExpression, opt => opt.MapFrom(src => src.VulnerableCode.VulnerableExpression))
                .ForMember(dest => dest.Language, opt => opt.MapFrom(src => src.VulnerableCode.Language))
                .ForMember(x => x.Pygrep, opt => opt.MapFrom(src => src.VulnerableCode.Pygrep))
                .ReverseMap()
                .ForMember(x => x.TargetRule, opt => opt.MapFrom(src => src.Pygrep.TargetRule))
                .ForMember(x => x.MetaVars, opt => opt.MapFrom(src => src.Pygrep.MetaVars))
                .ForMember(x => x.Recommendation, opt => opt.MapFrom(src => src.Pygrep.Recommendation))
                .ForMember(x => x.Description, opt => opt.MapFrom(src => src.Pygrep.Description));

            // Element map for the MetaVars collection, in both directions.
            CreateMap<MetaVar, MetaVarModel>().ReverseMap();

            // ConvertUsing hands the whole conversion to IssueExploitDataConverter, so member
            // rules and name matching play no part here. No reverse map is declared.
            CreateMap<IssueExploitData, IssueExploitDataModel>()
                .ConvertUsing<IssueExploitDataConverter>();

            // One-way map that builds update data from any IssueBase, using the same Id/Hash swap.
            // ExploitUrl is lifted out of Exploit, and Exploit itself is also mapped as a whole.
            CreateMap<IssueBase, IssueUpdateData>()
                .ForMember(x => x.Id, opt => opt.MapFrom(src => src.InternalId))
                .ForMember(x => x.Hash, opt => opt.MapFrom(src => src.Id))
                .ForMember(x => x.ExploitUrl, opt => opt.MapFrom(src => src.Exploit.Url))
                .ForMember(x => x.Exploit, opt => opt.MapFrom(src => src.Exploit));
            
            // Maps request models to domain update commands, all by member name. Only this
            // approval-state map is one-way.
            CreateMap<ChangeIssuesApprovalStateModel, ChangeIssuesApprovalState>();
            CreateMap<BaseUpdateIssueModel, BaseUpdateIssue>().ReverseMap();
            CreateMap<UpdateIssueExploitModel, UpdateIssueExploit>().ReverseMap();
            CreateMap<ChangeIssuesFavoriteModel, ChangeIssuesFavorite>().ReverseMap();
            // The alias at the top pins this model to the AI.Enterprise.Contracts.Model namespace.
            CreateMap<ChangeIssuesApprovalStateByHashIdModel, ChangeIssuesApprovalStateByHashId>().ReverseMap();

            // Dispatcher for callers that only know the value as an IssueBase.
            CreateMap<IssueBase, VulnerabilityFullModel>()
                .ConvertUsing((src, dest, context) =>
                {
                    // Any destination passed in is replaced, so this map always returns a new
                    // model.
                    dest = new VulnerabilityFullModel();
                    // AutoMapper picks the map from the runtime types of the arguments. An
                    // IssueSca is therefore sent to the IssueSca map above, an IssuePygrep to the
                    // Pygrep map, and so on.
                    return context.Mapper.Map(src, dest);
                });
            
            // Reverse dispatch: always produces a plain IssueStaticBase, never a more derived
            // issue type, because the target is created here as IssueStaticBase (an IssueBase
            // target would pick this map again). Callers that need IssueSca or
            // IssueFingerprintSca must map to that type directly so the explicit maps below are
            // used.
            CreateMap<VulnerabilityFullModel, IssueBase>()
                .ConvertUsing((src, dest, context) =>
                {
                    // The object is filled by the VulnerabilityFullModel-to-IssueStaticBase map
                    // that ReverseMap created on the static base map, including its ForPath rules
                    // for BestPlaceToFix.
                    dest = new IssueStaticBase();
                    return context.Mapper.Map(src, dest);
                });
        }
    }
}
