/*
 * Code and auth scope used to complete an external sign-in.
 */
using AI.Domain.Auth;

namespace AI.Enterprise.Models.ExternalAuth
{
    public class ExternalCompleteSignInModel
    {
        public string Code { get; set; }
        public AuthScope ScopeType { get; set; }
    }
}
