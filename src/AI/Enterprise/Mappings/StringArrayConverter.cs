using AI.Domain.AccessToken.Enums;
using AutoMapper;

namespace AI.Enterprise.Mappings
{
    /// <summary>
    /// The scopes of a stored token as its outgoing model shows them: both hold one
    /// <see cref="AccessTokenScopeType"/> flags value, so it passes unchanged.
    /// </summary>
    public class StringArrayConverter : IValueConverter<AccessTokenScopeType, AccessTokenScopeType>
    {
        public AccessTokenScopeType Convert(AccessTokenScopeType sourceMember, ResolutionContext context) => sourceMember;
    }
}
