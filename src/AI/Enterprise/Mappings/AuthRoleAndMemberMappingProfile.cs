/*
 * Registers AutoMapper conversions between role and project-permission models and their security
 * entities in both directions, and turns users and access tokens into initiator models.
 * Permissions is ignored on all four role and permission maps, so the target keeps whatever
 * Permissions it already held.
 */
using AI.Enterprise.Contracts.Model;
using AI.Enterprise.Contracts.Model.Initiator;
using AI.Enterprise.Security.Entities;
using AI.Enterprise.Security.Model;
using AutoMapper;

namespace AI.Enterprise.Mappings
{
	public class AuthRoleAndMemberMappingProfile : Profile
	{
        public AuthRoleAndMemberMappingProfile()
        {
           CreateMap<RoleModel, Role>()
              .ForMember(x=>x.Permissions, opt=>opt.Ignore());
           CreateMap<Role, RoleModel>()
              .ForMember(x => x.Permissions, opt => opt.Ignore());

           CreateMap<ProjectPermissionsModel, ProjectPermissions>()
              .ForMember(x => x.Permissions, opt => opt.Ignore());
           CreateMap<ProjectPermissions, ProjectPermissionsModel>()
              .ForMember(x => x.Permissions, opt => opt.Ignore());


           // A user becomes an initiator of type User whose RelatedEntityId is the user's Id,
           // while the other members map by matching names.
           CreateMap<UserModel, InitiatorModel>()
               .ForMember(p => p.Type, opt => opt.MapFrom(x => InitiatorType.User))
               .ForMember(p => p.RelatedEntityId, opt => opt.MapFrom(x => x.Id));

           CreateMap<AccessTokenModel, InitiatorModel>()
              .ForMember(p => p.Type, opt => opt.MapFrom(x => InitiatorType.AccessToken))
              .ForMember(p => p.RelatedEntityId, opt => opt.MapFrom(x => x.Id))
              .ForMember(p => p.Email, opt => opt.Ignore());
        }
    }
}
