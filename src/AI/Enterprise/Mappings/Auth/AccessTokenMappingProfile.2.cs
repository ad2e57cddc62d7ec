/*
 * Registers AutoMapper maps between the access token models and the domain AccessToken. Incoming
 * scope lists are folded into one flags value, and the reverse map splits that value back out
 * through MapFromFlags. Key and UserCreatorId are never filled from a model.
 */
using System.Linq;
using AI.Domain.AccessToken;
using AI.Domain.AccessToken.Enums;
using AI.Enterprise.Models.AccessToken;
using AutoMapper;
using Utilities.Common.AutoMapper;



namespace AI.Enterprise.Mappings.Auth;

public class AccessTokenMappingProfile : Profile

{

    public AccessTokenMappingProfile()

    {

        // Scopes are OR-ed onto AccessTokenScopeType.None, so a list [A, B] becomes None | A | B,
        // and an empty list yields None.
        CreateMap<AccessTokenModel, AccessToken>()

            .ForMember(
                x => x.Scopes,
                opt => opt.MapFrom(x => x.Scopes
                    .Aggregate(AccessTokenScopeType.None, (current, next) =>
                        current | next)))

            .ForMember(x => x.Key, opt => opt.Ignore())

            .ForMember(x => x.UserCreatorId, opt => opt.Ignore());


        // Creator is ignored and left unset by this map.
        CreateMap<AccessToken, AccessTokenModel>()

            .ForMember(x => x.Scopes, opt => opt.MapFromFlags())

            .ForMember(x => x.Creator, opt => opt.Ignore());


        // Id and CreatedDateTime are also ignored, so a create model cannot supply them.
        CreateMap<AccessTokenCreateModel, AccessToken>()

            .ForMember(
                x => x.Scopes,
                opt => opt.MapFrom(x => x.Scopes
                    .Aggregate(AccessTokenScopeType.None, (current, next) =>
                        current | next)))

            .ForMember(x => x.Key, opt => opt.Ignore())

            .ForMember(x => x.Id, opt => opt.Ignore())

            .ForMember(x => x.CreatedDateTime, opt => opt.Ignore())

            .ForMember(x => x.UserCreatorId, opt => opt.Ignore());

    }

}
