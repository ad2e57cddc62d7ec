/*
 * AutoMapper profile that converts issue-tracker ticket templates, integration settings and ticket
 * links between the contract and enterprise models and the domain entities, in both directions.
 * Template maps build their targets through a constructor, turning the field dictionary into
 * FieldSettings arrays and back. Base link maps dispatch on TrackerType to the concrete
 * per-tracker maps, so those pairs must be registered in the same configuration.
 */
using System;
using System.Linq;
using MELDEMEX.Enterprise.Contracts.Model.IssueTracker;
using MELDEMEX.Enterprise.IssueTracker.Entities;
using AutoMapper;
using Messages.DataContracts;
using Utilities.Common.Extensions;
using IssueTrackerIntegrationSettingsModel = AI.Enterprise.Models.IssueTracker.IssueTrackerIntegrationSettingsModel;
using BaseTicketLinkModel = AI.Enterprise.Models.IssueTracker.Link.BaseTicketLinkModel;
using JiraTicketLinkModel = AI.Enterprise.Models.IssueTracker.Link.JiraTicketLinkModel;
using TfsTicketLinkModel = AI.Enterprise.Models.IssueTracker.Link.TfsTicketLinkModel;
using YoutrackTicketLinkModel = AI.Enterprise.Models.IssueTracker.Link.YoutrackTicketLinkModel;
using TicketLink = AI.Domain.IssueTracker.TicketLink;
using JiraTicketLink = AI.Domain.IssueTracker.JiraTicketLink;
using TfsTicketLink = AI.Domain.IssueTracker.TfsTicketLink;
using YoutrackTicketLink = AI.Domain.IssueTracker.YoutrackTicketLink;
using TrackerType = AI.Domain.IssueTracker.TrackerType;

namespace MELDEMEX.Enterprise.Mappings
{
    public class IssueTrackerIntegrationMappingProfile : Profile
    {
        public IssueTrackerIntegrationMappingProfile()
        {
            // Each dictionary entry becomes one FieldSettings: for example {"Priority":
            // ["High","Low"]} gives a FieldName of "Priority" with a two-value array. A null
            // source or null Fields passes null to the constructor.
            CreateMap<TicketTemplateModel, TicketTemplate>()
                .ForMember(x => x.Fields, opt =>
                {
                    // Ignored so the member pass does not overwrite the fields already built by
                    // ConstructUsing.
                    opt.Ignore();
                })
                .ConstructUsing((p, context) => new TicketTemplate(p?.Fields?.Select(x => new FieldSettings(new FieldName(x.Key), x.Value.ToArray()))
                    .ToArray()));

            // Keys come from Name.ToString(), so two fields with the same name make ToDictionary
            // throw.
            CreateMap<TicketTemplate, TicketTemplateModel>()
                .ForMember(x => x.Fields, opt =>
                {
                    // Ignored because the constructor expression below fills Fields.
                    opt.Ignore();
                })
                .ConstructUsing((p, context) => new TicketTemplateModel
                {
                    Fields = p?.Fields?.ToDictionary(x => x.Name.ToString(), y => y.Values.ToReadOnlyCollection())
                });

            CreateMap<IssueTrackerIntegrationSettingsModel, IssueTrackerIntegrationSettings>()
                .ForMember(x => x.TriggerId, opt =>
                {
                    // TriggerId is not taken from the model and is left unset by this map.
                    opt.Ignore();
                })
                .ForMember(x => x.TicketType, opt =>
                {
                    // Names differ between the two types, so the pairing is explicit.
                    opt.MapFrom(x => x.TicketTypeId);
                });

            CreateMap<IssueTrackerIntegrationSettings, IssueTrackerIntegrationSettingsModel>()
                .ForMember(x => x.IsActive, opt =>
                {
                    // IsActive is not filled from the settings entity.
                    opt.Ignore();
                })
                .ForMember(x => x.TicketTypeId, opt =>
                {
                    opt.MapFrom(x => x.TicketType);
                });

            // ReverseMap registers both directions; these concrete maps are what the TrackerType
            // dispatch below calls.
            CreateMap<JiraTicketLinkModel, JiraTicketLink>()
                .ReverseMap();

            CreateMap<YoutrackTicketLinkModel, YoutrackTicketLink>()
                .ReverseMap();

            CreateMap<TfsTicketLinkModel, TfsTicketLink>()
                .ReverseMap();

            CreateMap<BaseTicketLinkModel, TicketLink>()
                .ConstructUsing(
                    (p, context) =>
                    {
                        // Selects the concrete domain type from TrackerType, and any value other
                        // than Jira, Tfs or Youtrack throws ArgumentOutOfRangeException.
                        return p.TrackerType switch
                        {
                            TrackerType.Jira => context.Mapper.Map<JiraTicketLink>(p),
                            TrackerType.Tfs => context.Mapper.Map<TfsTicketLink>(p),
                            TrackerType.Youtrack => context.Mapper.Map<YoutrackTicketLink>(p),
                            _ => throw new ArgumentOutOfRangeException($"Unknown tracker type {p.TrackerType}"),
                        };
                    });

            CreateMap<TicketLink, BaseTicketLinkModel>()
                .ConstructUsing(
                    (p, context) =>
                    {
                        // Same dispatch in reverse, producing the matching concrete link model.
                        return p.TrackerType switch
                        {
                            TrackerType.Jira => context.Mapper.Map<JiraTicketLinkModel>(p),
                            TrackerType.Tfs => context.Mapper.Map<TfsTicketLinkModel>(p),
                            TrackerType.Youtrack => context.Mapper.Map<YoutrackTicketLinkModel>(p),
                            _ => throw new ArgumentOutOfRangeException($"Unknown tracker type {p.TrackerType}"),
                        };
                    });
        }
    }
}
