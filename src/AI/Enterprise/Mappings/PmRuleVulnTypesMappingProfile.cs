/*
 * Registers AutoMapper maps that turn vulnerability-type domain entities into the enterprise model
 * and the file model, and map imported file models to and from file models.
 */
using Messages.DataContracts.PmTaint.Files;
using AI.Domain.PmRuleVulnTypes;
using AI.Enterprise.Models.PmRuleVulnTypes;
using AutoMapper;
using AI.Enterprise.Models.Configs.PmRules.Import;

namespace AI.Enterprise.Mappings
{
    public class PmRuleVulnTypesMappingProfile : Profile
    {
        public PmRuleVulnTypesMappingProfile()
        {
            Map();
        }

        private void Map()
        {
            // The model receives CreationType through its constructor, and that value comes from
            // the entity's CreatedBy.
            CreateMap<PmRuleVulnType, PmRuleVulnTypeModel>()
                .ForCtorParam("CreationType", m => m.MapFrom(s => s.CreatedBy));

            // Name and Description are trimmed on the way in; null text stays null.
            CreateMap<ImportedPmRuleVulnTypeFileModel, PmRuleVulnTypeFile>()
                .ForMember(dest => dest.Name, opt => opt.MapFrom((src, _) => src.Name?.Trim()))
                .ForMember(dest => dest.Description, opt => opt.MapFrom((src, _) => src.Description?.Trim()))
                .ReverseMap();

            CreateMap<PmRuleVulnType, PmRuleVulnTypeFile>();
        }
    }
}
