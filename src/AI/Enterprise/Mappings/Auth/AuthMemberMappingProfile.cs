/*
 * Builds AutoMapper maps that turn users and security-layer access tokens into InitiatorModel,
 * along with maps for user info, project members and roles. Each initiator map sets a constant
 * InitiatorType and copies the source Id into RelatedEntityId. Maps marked with ReverseMap also
 * register the opposite direction from the same configuration.
 */
using AI.Domain.AccessToken;
using AI.Domain.Initiator;
using AI.Domain.Permission;
using AI.Domain.Project;
using AI.Domain.User;
using AI.Enterprise.Models.Initiator;
using AI.Enterprise.Contracts.Model.Initiator;
using AI.Enterprise.Models.Permission;
using AI.Enterprise.Models.Project;
using AI.Enterprise.Models.User;
using AutoMapper;



namespace AI.Enterprise.Mappings.Auth;

public class AuthMemberMappingProfile : Profile

{

    public AuthMemberMappingProfile()

    {

        CreateMap<User, InitiatorModel>()

            .ForMember(dest => dest.Type, opt => opt.MapFrom(x => InitiatorType.User))

            .ForMember(dest => dest.RelatedEntityId, opt => opt.MapFrom(x => x.Id));

        // The fully qualified name picks the security entity rather than the imported
        // AI.Domain.AccessToken namespace. Email and Login are ignored, so token initiators carry
        // neither value.
        CreateMap<AI.Enterprise.Security.Entities.AccessToken, InitiatorModel>()

            .ForMember(dest => dest.Type, opt => opt.MapFrom(x => InitiatorType.AccessToken))

            .ForMember(dest => dest.RelatedEntityId, opt => opt.MapFrom(x => x.Id))

            .ForMember(dest => dest.Email, opt => opt.Ignore())

            .ForMember(dest => dest.Login, opt => opt.Ignore());

        // Login is ignored when filling MemberModel, and ReverseMap adds the
        // MemberModel-to-UserInfo map.
        CreateMap<UserInfo, MemberModel>()

            .ForMember(dest => dest.Login, opt => opt.Ignore())
            .ReverseMap();


        CreateMap<ProjectMember, ProjectMemberModel>();

        CreateMap<ProjectMemberRole, ProjectMemberRoleModel>();


        CreateMap<MemberRole, MemberRoleModel>()

            .ReverseMap();

        CreateMap<RoleProject, RoleProjectModel>().ReverseMap();



        // Of the UserInfo members listed here, only Id is copied from the update model.
        // Authentication, Email, Name and IsActive are ignored, so this map leaves them unset.
        CreateMap<UpdateMemberModel, UserInfo>()

            .ForMember(dest => dest.Authentication, opt => opt.Ignore())

            .ForMember(dest => dest.Email, opt => opt.Ignore())

            .ForMember(dest => dest.Name, opt => opt.Ignore())

            .ForMember(dest => dest.IsActive, opt => opt.Ignore())

            .ForMember(dest => dest.Id, opt => opt.MapFrom(x => x.Id))

            .ReverseMap();

    }

}
