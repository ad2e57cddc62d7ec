/*
 * Carries an LDAP sign-in request: which provider, the user name and password, the scope, and a
 * remember-me flag.
 */
using AI.Enterprise.Contracts;
using System;
using AI.Domain.Auth;

namespace AI.Enterprise.Security.Model
{
    public class ExternalLdapSignInModel
    {
        public Guid? ProviderId { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        public AuthScopeType ScopeType { get; set; }
        public bool RememberMe { get; set; }
    }
}
