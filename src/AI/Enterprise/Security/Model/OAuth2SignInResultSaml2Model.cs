/*
 * Holds either a SAML2 post binding with its authentication request, or an error URL. Each
 * constructor fills only its own group, leaving the other properties null.
 */
using ITfoxtec.Identity.Saml2;
using ITfoxtec.Identity.Saml2.Schemas;

namespace AI.Enterprise.Security.Model
{
    public class OAuth2SignInResultSaml2Model
    {
        public OAuth2SignInResultSaml2Model(Saml2PostBinding binding, Saml2AuthnRequest request)
        {
            Binding = binding;
            Request = request;
        }

        public OAuth2SignInResultSaml2Model(string errorUrl)
        {
            ErrorUrl = errorUrl;
        }

        public Saml2PostBinding Binding { get; set; }
        public Saml2AuthnRequest Request { get; set; }
        public string ErrorUrl { get; set; }
    }
}
