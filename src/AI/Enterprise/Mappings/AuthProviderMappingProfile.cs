/*
 * AutoMapper profile linking auth provider, user, user mapping and role mapping models with their
 * entities. Role mapping values live on the entity as one separator-joined string and are split
 * back into an array when read.
 */
using System;
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.Model;
using AI.Enterprise.Security.Entities;
using AI.Enterprise.Security.Model;
using AI.Enterprise.Security.Settings;
using AuthProviderModel = AI.Enterprise.Contracts.AuthProvider;
using AutoMapper;

namespace AI.Enterprise.Mappings
{
    public class AuthProviderMappingProfile : Profile
    {
        /// <summary>
        /// Both role maps share this separator, so changing it stops stored values from splitting
        /// correctly.
        /// </summary>
        private const string _separator = ", ";

        public AuthProviderMappingProfile()
        {
            CreateMap<AuthProviderModel, AuthProviderEntity>()
                .ForMember(p => p.CreatedDate, opt => opt.Ignore())
                .ForMember(p => p.ModifiedDate, opt => opt.Ignore());

            CreateMap<AuthProviderEntity, AuthProviderModel>();

            // The base model also leaves Id and SettingsId unset.
            CreateMap<AuthProviderBaseModel, AuthProviderEntity>()
                .ForMember(p => p.CreatedDate, opt => opt.Ignore())
                .ForMember(p => p.Id, opt => opt.Ignore())
                .ForMember(p => p.SettingsId, opt => opt.Ignore())
                .ForMember(p => p.ModifiedDate, opt => opt.Ignore());

            // ReverseMap also adds the entity-to-model direction.
            CreateMap<UserModel, UserEntity>()
                .ForMember(p => p.CreatedDate, opt => opt.Ignore())
                .ForMember(p => p.ModifiedDate, opt => opt.Ignore())
                .ReverseMap();

            CreateMap<UserMappingModel, UserMappingsEntity>()
                .ForMember(p => p.Id, opt => opt.Ignore())
                .ForMember(p => p.AuthProviderId, opt => opt.Ignore());

            CreateMap<UserMappingsEntity, UserMappingModel>()
                .ForMember(p => p.CanEdit, opt => opt.Ignore());

            CreateMap<RoleMappingModel, RoleMappingsEntity>()
                .ForMember(p => p.Values, opt => opt.MapFrom(x => string.Join(_separator, x.Values ?? Array.Empty<string>())))
                .ForMember(p => p.Id, opt => opt.Ignore())
                .ForMember(p => p.AuthProviderId, opt => opt.Ignore());

            CreateMap<RoleMappingsEntity, RoleMappingModel>()
                .ForMember(p => p.Values, opt => opt.MapFrom(x => (x.Values ?? "").Split(_separator, StringSplitOptions.RemoveEmptyEntries)));
        }
    }
}
