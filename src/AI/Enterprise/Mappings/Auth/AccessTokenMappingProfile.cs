/*
 * Registers AutoMapper conversions between the token API models and the security entity, turning
 * the model's array of scopes into one combined flags value and back. The key, expiry, revocation
 * and creator fields are never written by these maps, so values set elsewhere are kept.
 */
namespace AI.Enterprise.Mappings.Auth
{
   using AI.Domain.AccessToken;
   using AccessToken = AI.Enterprise.Security.Entities.AccessToken;
   using AI.Domain.AccessToken.Enums;
   using AI.Enterprise.Models.AccessToken;
   using AI.Enterprise.Models.User;

   using AutoMapper;

    using System;
    using System.Linq;

   public class AccessTokenMappingProfile : Profile
   {
       public AccessTokenMappingProfile()
       {
           // Scopes are folded with bitwise OR starting from None, so an empty array maps to None
           // and a repeated scope adds nothing.
           CreateMap<AccessTokenModel, AccessToken>()
               .ForMember(x => x.Scopes,
                   opt => opt.MapFrom(x => x.Scopes.Aggregate(AccessTokenScopeType.None, (current, next) => current | next)))
               .ForMember(x => x.Key, opt => opt.Ignore())
               .ForMember(x => x.IsExpired, opt => opt.Ignore())
               .ForMember(x => x.IsRevoked, opt => opt.Ignore())
               .ForMember(x => x.UserCreator, opt => opt.Ignore())
               .ForMember(x => x.UserCreatorId, opt => opt.Ignore());

           // Rebuilds the array by testing each defined enum value except None with HasFlag. None
           // is skipped because HasFlag with zero is always true.
           CreateMap<AccessToken, AccessTokenModel>()
               .ForMember(x => x.Scopes,
                   opt => opt.MapFrom(x => Enum.GetValues<AccessTokenScopeType>().Where(s => s != AccessTokenScopeType.None && x.Scopes.HasFlag(s)).ToArray()))
               .ForMember(x => x.Creator, opt => opt.Ignore())
               ;

           // Id and CreatedDateTime are also ignored here, so a create request cannot set them.
           CreateMap<AccessTokenCreateModel, AccessToken>()
               .ForMember(x => x.Scopes, opt => opt.MapFrom(x => x.Scopes.Aggregate(AccessTokenScopeType.None, (current, next) => current | next)))
               .ForMember(x => x.Key, opt => opt.Ignore())
               .ForMember(x => x.Id, opt => opt.Ignore())
               .ForMember(x => x.CreatedDateTime, opt => opt.Ignore())
               .ForMember(x => x.IsExpired, opt => opt.Ignore())
               .ForMember(x => x.IsRevoked, opt => opt.Ignore())
               .ForMember(x => x.UserCreator, opt => opt.Ignore())
               .ForMember(x => x.UserCreatorId, opt => opt.Ignore());
       }
   }
}
