namespace AI.Domain.Constants
{
    public static class AuthConstants
    {
        /// <summary>
        /// LDAP search filters (RFC 4515) for finding a user: {0} is the login attribute, {1} the
        /// escaped login, {2} the provider's own filter, itself a filter such as
        /// "(objectClass=person)".
        /// </summary>
        public static class LdapQueries
        {
            public const string UserByField = "({0}={1})";
            public const string UserByFieldWithFilter = "(&({0}={1}){2})";
        }
    }
}
