/*
 * Result of an OpenID sign-in step: an optional return URL and the authentication properties. The
 * one-argument constructor passes null for ReturnUrl, and both properties stay settable after
 * construction.
 */
using Microsoft.AspNetCore.Authentication;

namespace AI.Enterprise.Security.Model
{
    public class OAuth2SignInResultOpenIdModel
    {
        public OAuth2SignInResultOpenIdModel(string returnUrl, AuthenticationProperties properties)
        {
            ReturnUrl = returnUrl;
            Properties = properties;
        }
        
        public OAuth2SignInResultOpenIdModel(AuthenticationProperties properties)
            : this(null, properties)
        {
        }

        public string ReturnUrl { get; set; }
        public AuthenticationProperties Properties { get; set; }
    }
}
