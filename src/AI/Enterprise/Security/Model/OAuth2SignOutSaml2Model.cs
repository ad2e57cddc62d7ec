/*
 * SAML2 sign-out result in one of two shapes. The binding constructor marks success and carries
 * the logout request. The other marks failure and carries a redirect URL, an IsOkRedirect flag and
 * an optional error type that defaults to null. Properties of the unused shape stay at their
 * defaults.
 */
using AI.Enterprise.Contracts.ApiException;
using ITfoxtec.Identity.Saml2;

namespace AI.Enterprise.Security.Model
{
    public class OAuth2SignOutSaml2Model
    {
        public OAuth2SignOutSaml2Model(
            Saml2PostBinding binding,
            Saml2LogoutRequest logoutRequest)
        {
            IsSignOutSuccessful = true;
            Binding = binding;
            LogoutRequest = logoutRequest;
        }

        public OAuth2SignOutSaml2Model(
            string redirectUrl,
            bool isOkRedirect,
            ApiErrorType? errorType = default)
        {
            IsSignOutSuccessful = false;
            RedirectUrl = redirectUrl;
            IsOkRedirect = isOkRedirect;
            ErrorType = errorType;
        }

        public bool IsSignOutSuccessful { get; set; }
        public string RedirectUrl { get; set; }
        public bool IsOkRedirect { get; set; }
        public ApiErrorType? ErrorType { get; set; }
        public Saml2PostBinding Binding { get; set; }
        public Saml2LogoutRequest LogoutRequest { get; set; }
    }
}
