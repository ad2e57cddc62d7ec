/*
 * AutoMapper profile that pairs role and project-permission models with their domain types in both
 * directions, matching members by name.
 */
using System.Linq.Expressions;
using AI.Enterprise.Models.Permission;
using AI.Domain.Permission;
using AutoMapper;

namespace AI.Enterprise.Mappings.Auth;

public class AuthPermissionMappingProfile : Profile
{
    public AuthPermissionMappingProfile()
    {
        CreateMap<RoleModel, Role>().ReverseMap();
        // When an upsert model is mapped onto a Role, IsSystem and CreatedDateTime are never
        // written from the model.
        CreateMap<RoleUpsertModel, Role>()
            .ForMember(dest => dest.IsSystem, opt => opt.Ignore())
            .ForMember(dest => dest.CreatedDateTime, opt => opt.Ignore())
            .ReverseMap();
        CreateMap<ProjectPermissions, ProjectPermissionsModel>().ReverseMap();
    }
}
