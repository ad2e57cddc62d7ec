/*
 * Maps tags to tag models and back by matching member names through ReverseMap.
 */
namespace AI.Enterprise.Mappings.Projects {
    using AI.Domain.Tags;
    using AI.Enterprise.Models.Tags;
    using global::AutoMapper;
    using global::Utilities.Common;
    
    
    public class TagMappingProfile : Profile {
        
        public TagMappingProfile() {
            this.CreateMap<Tag, TagModel>().ReverseMap();
        }
    }
}
