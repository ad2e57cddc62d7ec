/*
 * AutoMapper profile for converting access token API models to and from the AccessToken entity.
 * Scopes pass through a dedicated converter in each direction. Members set to Ignore are not
 * filled from the source, so they keep the destination's value.
 */
using AI.Enterprise.Contracts.Model;
using AI.Enterprise.Security.Entities;
using AI.Enterprise.Security.Model;
using AutoMapper;

namespace AI.Enterprise.Mappings
{
    public class AccessTokenMappingProfile : Profile
    {
        public AccessTokenMappingProfile()
        {
            // Key, creator and the expired/revoked flags are not copied from the model.
            CreateMap<AccessTokenModel, AccessToken>()
                .ForMember(x => x.Scopes, opt => opt.ConvertUsing(new AccessTokenScopeTypeConverter()))
                .ForMember(x => x.Key, opt => opt.Ignore())
                .ForMember(x => x.UserCreator, opt => opt.Ignore())
                .ForMember(x => x.IsExpired, opt => opt.Ignore())
                .ForMember(x => x.IsRevoked, opt => opt.Ignore())
                .ForMember(x => x.UserCreatorId, opt => opt.Ignore());

            // Creator stays unset by this map.
            CreateMap<AccessToken, AccessTokenModel>()
                .ForMember(x => x.Scopes,
                    opt => opt.ConvertUsing(new StringArrayConverter()))
                .ForMember(x => x.Creator, opt => opt.Ignore());

            // Unlike the update map above, this one also leaves Id and CreatedDateTime unset.
            CreateMap<AccessTokenCreateModel, AccessToken>()
                .ForMember(x => x.Scopes, opt => opt.ConvertUsing(new AccessTokenScopeTypeConverter()))
                .ForMember(x => x.Key, opt => opt.Ignore())
                .ForMember(x => x.Id, opt => opt.Ignore())
                .ForMember(x => x.CreatedDateTime, opt => opt.Ignore())
                .ForMember(x => x.UserCreator, opt => opt.Ignore())
                .ForMember(x => x.IsExpired, opt => opt.Ignore())
                .ForMember(x => x.IsRevoked, opt => opt.Ignore())
                .ForMember(x => x.UserCreatorId, opt => opt.Ignore());
        }
    }
}
