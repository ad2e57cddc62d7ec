using AI.Domain.AccessToken.Enums;
using AutoMapper;

namespace AI.Enterprise.Mappings
{
    /// <summary>
    /// The scopes of an incoming token model as the stored token keeps them: both hold one
    /// <see cref="AccessTokenScopeType"/> flags value, so it passes unchanged.
    /// </summary>
    public class AccessTokenScopeTypeConverter : IValueConverter<AccessTokenScopeType, AccessTokenScopeType>
    {
        public AccessTokenScopeType Convert(AccessTokenScopeType sourceMember, ResolutionContext context) => sourceMember;
    }
}
