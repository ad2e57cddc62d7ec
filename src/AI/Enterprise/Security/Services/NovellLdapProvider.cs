/*
 * Authenticates users against an LDAP directory and reads their profile and global role IDs from
 * it, using the Novell LDAP client. Each public operation opens its own connection through
 * CreateConnection and binds as the configured root account. It then finds the user by the mapped
 * login attribute with SearchUserIncludeSubDomains, which falls back to trusted domains
 * recursively when the base search finds nothing. The entry found is turned into a User by
 * BuildUser and into role IDs by BuildRoles. Most failures surface as UnauthorizedAccessException,
 * while the SSL-required EnterpriseApiException raised by Authenticate is passed through unchanged
 * where a method catches it explicitly.
 */
using System.Net;
using System.Net.Security;
using System.Text;
using AI.Domain.Constants;
using AI.Enterprise.Security.Settings;
using AI.Domain.ExternalAuth.Enums;
using AI.Enterprise.Contracts.Model;
using AI.Enterprise.Audit;
using AI.Enterprise.Audit.Subjects;
using AI.Enterprise.Contracts.ApiException;
using AI.Enterprise.Contracts.Extensions;
using AI.Enterprise.Security.Contracts;
using Microsoft.Extensions.Logging;
using Novell.Directory.Ldap;

namespace AI.Enterprise.Security.Services;

public class NovellLdapProvider : ILdapProvider
{
    private readonly ILogger<NovellLdapProvider> _logger;
    private readonly IAuditReporter _audit;
    /// <summary>
    /// The connection timeout in milliseconds, which is 90 seconds, applied to every connection
    /// opened by CreateConnection, including subdomain connections.
    /// </summary>
    private const int ConnectionTimeoutInMilliSeconds = 90000;

    public NovellLdapProvider(ILogger<NovellLdapProvider> logger, IAuditReporter audit)
    {
        _logger = logger;
        _audit = audit;
    }

    public bool TestConnection(LdapSettings settings)
    {
        // Reports success only if connecting, binding as root and starting a one-result search all
        // complete. Any failure other than EnterpriseApiException, including the
        // UnauthorizedAccessException from CreateConnection or Authenticate, is logged and turned
        // into false.
        _logger.LogDebug("Trying to test LDAP connection");
        try
        {
            using var connection = CreateConnection(settings);
            Authenticate(connection, settings.RootUserDn, settings.RootUserPassword);

            //Check search
            var filter = "cn=*";
            var attr = new[] {"cn"};
            _logger.LogTrace("Trying to perform LDAP search for with attributes: '[{}]'", string.Join(", ", attr));

            // MaxResults = 1 keeps the probe cheap; only the ability to issue the search matters,
            // not how many entries exist.
            var searchConstraints = new LdapSearchConstraints
            {
                ReferralFollowing = true,
                MaxResults = 1
            };

            var lsc = connection.Search(settings.BaseDn, LdapConnection.ScopeSub, filter, attr, false, searchConstraints);

            return lsc != null;
        }
        catch (EnterpriseApiException)
        {
            // The SSL-required error from Authenticate is rethrown so the caller can report it
            // rather than getting a plain false.
            throw;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error occured while testing LDAP connection");
            return false;
        }
        finally
        {
            _logger.LogDebug("Test LDAP connection finished");
        }
    }

    public void ValidateCredentials(
        LdapSettings settings,
        string userName,
        string password,
        IReadOnlyCollection<UserMapping> userMappings)

    {
        // Blank input is rejected before any network work, so an empty password can never reach
        // the user bind below.
        if (string.IsNullOrWhiteSpace(userName) || string.IsNullOrWhiteSpace(password))
        {
            _logger.LogError("Username or password is empty");
            throw new UnauthorizedAccessException();
        }

        using var connection = CreateConnection(settings);

        try
        {
            // The root bind gives the rights to search. The user's DN is then found and the same
            // connection is rebound with the user's own password to check it.
            Authenticate(connection, settings.RootUserDn, settings.RootUserPassword);

            var attr = new[] { "distinguishedName" };
            _logger.LogTrace("Trying to perform LDAP search for with attributes: '[{}]'", string.Join(", ", attr));

            // Seeded with the configured host so the trusted-domain recursion never goes back to
            // the starting domain. The set is shared by all recursion levels of this search.
            var visitedHosts = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                settings.Host
            };

            var lsc = SearchUserIncludeSubDomains(connection, settings, userName, attr, userMappings, visitedHosts);

            if (lsc == null)
            {
                _logger.LogTrace("User '{}' not found in '{}'",
                    userName,
                    settings.BaseDn);

                throw new UnauthorizedAccessException();
            }

            _logger.LogTrace("Found user '{}' with dn '{}'", userName, lsc.Dn);
            // This uses connection.Bind directly, not Authenticate. A wrong password or an
            // SSL-required result here is an LdapException, so it ends in the generic catch and
            // becomes UnauthorizedAccessException.
            connection.Bind(lsc.Dn, password);

            _logger.LogTrace("User '{}' has been authorized", userName);
        }
        catch (EnterpriseApiException)
        {
            throw;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error occured while validating user '{}' credentials", userName);

            throw new UnauthorizedAccessException();
        }
    }

    public async Task<UserWithRoles> AuthenticateAsync(
        Guid providerId,
        LdapSettings settings,
        string login,
        string password,
        IReadOnlyCollection<UserMapping> userMappings,
        IReadOnlyCollection<RoleMapping> roleMappings)
    {
        // Empty credentials are audited without an initiator name, since there is no usable login
        // to record.
        if (string.IsNullOrWhiteSpace(login) || string.IsNullOrWhiteSpace(password))
        {
            _logger.LogError("Username or password is empty");
            await _audit.LogErrorAsync(AuditEvent.Authentication,
                "/Authentication/Login",
                "Login failed. Username or password is empty", null,
                new AuditInitiator { Enriched = true },
                new AuditSubject { Object = providerId.ToString(), Destination = settings.Host, Enriched = true },
                "Failed");
            throw new UnauthorizedAccessException();
        }

        try
        {
            using var connection = CreateConnection(settings);
            Authenticate(connection, settings.RootUserDn, settings.RootUserPassword);

            // One search fetches everything needed: the mapped user attribute names plus every
            // role mapping field. Union drops duplicates, for example when a role field is also a
            // mapped user attribute.
            var attrs = userMappings.GetMappingValues().Union(GetMappingFields(roleMappings))
                .ToArray();

            var visitedHosts = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                settings.Host
            };

            var lsc = SearchUserIncludeSubDomains(connection, settings, login, attrs, userMappings, visitedHosts);

            if (lsc != null)
            {
                // User and roles are built from the entry already read under the root bind, before
                // the user's own bind. If that bind fails, the built objects are discarded.
                var user = BuildUser(lsc, userMappings);
                var roles = BuildRoles(lsc, roleMappings);

                // A wrong password makes Authenticate throw UnauthorizedAccessException. The
                // generic catch audits it and throws a fresh UnauthorizedAccessException.
                Authenticate(connection, lsc.Dn, password);

                return new UserWithRoles
                {
                    User = user,
                    GlobalRoleIds = roles
                };
            }

            // A login that is not found is neither audited nor thrown; the method falls through
            // and returns null.
            _logger.LogInformation("Login '{}' not found in LDAP", login);
        }
        catch (EnterpriseApiException e)
        {
            // EnterpriseApiException (for example SSL required) is audited with its message and
            // rethrown as is, keeping its error type and HTTP status for the caller.
            await _audit.LogErrorAsync(AuditEvent.Authentication,
                "/Authentication/Login",
                e.Message,null,
                new AuditInitiator { Name = login, Enriched = true },
                new AuditSubject { Object = providerId.ToString(), Destination = settings.Host, Enriched = true },
                "Failed");
            throw;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error occured while validating user '{}'", login);
            await _audit.LogErrorAsync(AuditEvent.Authentication,
                "/Authentication/Login", e.Message, null,
                new AuditInitiator { Name = login, Enriched = true },
                new AuditSubject { Object = providerId.ToString(), Destination = settings.Host, Enriched = true },
                "Failed");
            throw new UnauthorizedAccessException();
        }

        // Reached only when no entry matched the login in the base domain or any reachable trusted
        // domain.
        return null;
    }

    public User ExtractUser(LdapSettings settings, string userName, IReadOnlyCollection<UserMapping> userMappings)
    {
        if (string.IsNullOrWhiteSpace(userName) || userMappings == null)
        {
            _logger.LogError("Username or mappings not provided");
            throw new UnauthorizedAccessException();
        }

        // Connection and root bind sit outside the try, so their exceptions, including
        // EnterpriseApiException, propagate unchanged. Inside the try, every exception becomes
        // UnauthorizedAccessException.
        using var connection = CreateConnection(settings);
        Authenticate(connection, settings.RootUserDn, settings.RootUserPassword);

        var attrs = userMappings.GetMappingValues().ToArray();

        try
        {
            _logger.LogTrace("Trying to perform LDAP search for with attributes: '[{}]'", string.Join(", ", attrs));

            var visitedHosts = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                settings.Host
            };

            var lsc = SearchUserIncludeSubDomains(connection, settings, userName, attrs, userMappings, visitedHosts);
            
            if (lsc != null)
            {
                return BuildUser(lsc, userMappings);
            }
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Couldn't perform LDAP search query");
            throw new UnauthorizedAccessException();
        }

        return null;
    }

    public long[] ExtractRoles(
        LdapSettings settings,
        string userName,
        IReadOnlyCollection<UserMapping> userMappings,
        IReadOnlyCollection<RoleMapping> roleMappings)
    {
        // Missing input or an empty role mapping list yields null rather than an exception, so
        // callers must handle null separately from an empty role array.
        if (string.IsNullOrWhiteSpace(userName) || userMappings == null || roleMappings == null)
        {
            return null;
        }

        if (roleMappings.Any() == false)
        {
            return null;
        }

        using var connection = CreateConnection(settings);
        Authenticate(connection, settings.RootUserDn, settings.RootUserPassword);

        // Only role fields are requested. The login attribute is used in the filter but is not in
        // the returned attributes.
        var attrs = GetMappingFields(roleMappings);

        try
        {
            _logger.LogTrace("Trying to perform LDAP search for with attributes: '[{}]'", string.Join(", ", attrs));

            var visitedHosts = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                settings.Host
            };

            var lsc = SearchUserIncludeSubDomains(connection, settings, userName, attrs, userMappings, visitedHosts);
            if (lsc != null)
            {
                return BuildRoles(lsc, roleMappings);
            }
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Couldn't perform LDAP search query");
            throw new UnauthorizedAccessException();
        }

        return null;
    }

    public IEnumerable<UserWithRoles> ExtractUsersWithRoles(
        LdapSettings settings,
        IReadOnlyCollection<User> existingUsers,
        IReadOnlyCollection<UserMapping> userMappings,
        IReadOnlyCollection<RoleMapping> roleMappings)
    {
        // Returns an empty sequence instead of throwing, so a bulk sync with nothing to do simply
        // produces no results.
        if (existingUsers == null || existingUsers.Count == 0 || userMappings == null)
        {
            _logger.LogError("User logins not provided");
            return Array.Empty<UserWithRoles>();
        }

        // One root-bound connection and one attribute list serve every user in the loop.
        using var connection = CreateConnection(settings);
        Authenticate(connection, settings.RootUserDn, settings.RootUserPassword);

        var mappings = userMappings.ToArray();
        var roleMaps = roleMappings.ToArray();
        var attrs = mappings.GetMappingValues().Union(GetMappingFields(roleMaps)).ToArray();

        try
        {
            // Only users found in LDAP and mapped without error are added. Missing or failing
            // users are omitted, so the result can be shorter than existingUsers.
            List<UserWithRoles> results = new(existingUsers.Count);

            foreach (var user in existingUsers)
            {
                _logger.LogTrace("Trying to perform LDAP search for with attributes: '[{}]'", string.Join(", ", attrs));

                // A new set is needed for each user, because the recursion adds visited subdomains
                // and would otherwise skip them for later users.
                var visitedHosts = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
                {
                    settings.Host
                };

                LdapEntry lsc;
                try
                {
                    lsc = SearchUserIncludeSubDomains(connection, settings, user.Login, attrs, userMappings, visitedHosts);
                }
                catch (Exception e)
                {
                    _logger.LogError(e, "Couldn't perform LDAP search query for user '{}'", user.Login);
                    // A failed search for one user, such as a non-unique login, is logged and
                    // skipped so the rest of the batch still syncs.
                    continue;
                }

                if (lsc != null)
                {
                    try
                    {
                        var matchedUser = BuildUser(lsc, mappings);
                        // The directory data has no local Id, so the existing user's Id is copied
                        // to let the caller match the result to its stored record.
                        matchedUser.Id = user.Id;

                        var matchedRoles = BuildRoles(lsc, roleMaps);
                        results.Add(new UserWithRoles
                        {
                            User = matchedUser,
                            GlobalRoleIds = matchedRoles
                        });
                    }
                    catch (Exception e)
                    {
                        _logger.LogError(e, "Error occured while building user from LDAP attributes");
                    }
                }
            }

            return results;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Couldn't perform LDAP search query");
            return Array.Empty<UserWithRoles>();
        }
    }

    /// <summary>
    /// The caller owns the returned connection and must dispose it; every caller here wraps it in
    /// using.
    /// </summary>
    private ILdapConnection CreateConnection(LdapSettings settings)
    {
        Validate(settings);

        _logger.LogTrace("Trying to perform LDAP connection with '{}:{}' and '{}' domain",
            settings.Host,
            settings.Port,
            settings.BaseDn);

        var connectionOptions = new LdapConnectionOptions();
        connectionOptions.ConfigureRemoteCertificateValidationCallback(
            (_, _, _, errors) => errors == SslPolicyErrors.None);  // A trusted certificate that names the host

        var connection = new LdapConnection(connectionOptions) { ConnectionTimeout = ConnectionTimeoutInMilliSeconds };

        // The plain port is the default. With UseSsl the SSL port replaces it, so the catch below
        // logs whichever port was actually tried.
        var port = settings.Port;
        try
        {
            if (settings.UseSsl)
            {
                _logger.LogTrace("Use SSL Port for LDAP '{}'", settings.SslPort);
                port = settings.SslPort;
                connection.SecureSocketLayer = true;
            }

            connection.Connect(settings.Host, port);

            _logger.LogTrace("Connection has been successfully established");
        }
        catch (Exception e)
        {
            // On a failed connect, the connection is disposed here because the caller never
            // receives it.
            connection.Dispose();
            _logger.LogError(e, "Couldn't connect to '{}:{}'",
                settings.Host,
                port);
            throw new UnauthorizedAccessException("Login error. Couldn't connect to host");
        }

        return connection;
    }

    private void Validate(LdapSettings settings)
    {
        // SslPort is checked only when UseSsl is set; with SSL off its value is ignored.
        if (settings == null ||
            string.IsNullOrEmpty(settings.Host) ||
            settings.Port <= 0 ||
            (settings.UseSsl && settings.SslPort <= 0))
        {
            _logger.LogError("Incorrect Ldap settings");
            throw new UnauthorizedAccessException("Incorrect Ldap settings");
        }
    }

    private void Authenticate(ILdapConnection connection, string userName, string password)
    {
        try
        {
            _logger.LogTrace("Trying to authenticate user '{}'", userName);
            connection.Bind(userName, password);
            _logger.LogTrace("User '{}' have been successfully authenticated", userName);
        }
        catch (LdapException e) when (e.ResultCode == 8)
        {
            _logger.LogError(e, "Not authorized. SSL required");
            throw new EnterpriseApiException("Login failed. SSL required", ApiErrorType.SslRequired, HttpStatusCode.BadRequest);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Invalid username or password to perform LDAP searching. Check user name or password in LDAP connection settings");
            throw new UnauthorizedAccessException("Login failed. Invalid username or password");
        }
    }

    private User BuildUser(LdapEntry entry, IReadOnlyCollection<UserMapping> userMappings)
    {
        _logger.LogTrace("Trying to map user fields");

        // Only the first mapping value of each field type is used, even if several are configured.
        var loginField = userMappings.GetMappingValues(UserMappingFieldType.LoginField).FirstOrDefault();
        var nameField = userMappings.GetMappingValues(UserMappingFieldType.Name).FirstOrDefault();
        var emailField = userMappings.GetMappingValues(UserMappingFieldType.Email).FirstOrDefault();

        try
        {
            // Any failure reading the login, name or email attribute aborts the whole user with
            // UnauthorizedAccessException. These attributes are effectively required.
            var name = entry.GetAttribute(nameField).StringValue;
            var email = entry.GetAttribute(emailField).StringValue;

            var user = new User(entry.GetAttribute(loginField).StringValue, name, false)
            {
                Email = email
            };

            _logger.LogTrace("User fields have successfully mapped for user {}", name);
            return user;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error occured while building user from ldap server");
            throw new UnauthorizedAccessException("Login failed. Error occured while building user from ldap server");
        }
    }

    private long[] BuildRoles(LdapEntry entry, IEnumerable<RoleMapping> roleMappings)
    {
        _logger.LogTrace("Trying to map role fields");

        List<long> userRoles = new();
        // Only mappings with a field, a value list and a role ID can produce a role. Blank but
        // non-null fields still pass this filter, unlike in GetMappingFields.
        foreach (var roleMapping in roleMappings
                     .Where(x => x.Field != null)
                     .Where(x => x.Values != null)
                     .Where(x => x.GlobalRoleId.HasValue))
        {
            try
            {
                // Both sides are lowered with ToLowerInvariant, so matching ignores case. Example:
                // attribute values "Admins","Users" and mapping values "admins" intersect, so the
                // mapping's GlobalRoleId is added.
                var values = entry.GetAttribute(roleMapping.Field).StringValueArray
                    ?.Select(x => x.ToLowerInvariant());

                // A null value array means the attribute has no string values, and the mapping is
                // skipped without error.
                if (values == null)
                {
                    continue;
                }

                if (values.Intersect(roleMapping.Values.Select(x => x.ToLowerInvariant())).Any())
                {
                    _logger.LogTrace("Global role '{}' has been mapped for field '{}'", roleMapping.GlobalRoleId.Value, roleMapping.Field);
                    // Each matching mapping adds its role ID once, but two mappings with the same
                    // GlobalRoleId both add it, so the array can hold duplicates.
                    userRoles.Add(roleMapping.GlobalRoleId.Value);
                }
            }
            catch (Exception e)
            {
                // A failure on one mapping is logged and skipped, so a bad attribute name loses
                // only that role, not the whole result.
                _logger.LogError(e, "Error occured while extracting roles from ldap server. Attribute: '{}'", roleMapping.Field);
            }
        }

        _logger.LogTrace("Role fields have successfully mapped");

        return userRoles.ToArray();
    }

    private LdapEntry SearchUserIncludeSubDomains(
        ILdapConnection connection,
        LdapSettings settings,
        string userName,
        string[] attrs,
        IEnumerable<UserMapping> userMappings,
        ICollection<string> visitedHosts)
    {
        _logger.LogDebug("Trying to search user '{}' with '{}:{}' and '{}' domain",
            userName,
            settings.Host,
            settings.Port,
            settings.BaseDn);

        var mappings = userMappings.ToArray();
        var loginField = mappings.GetMappingValues(UserMappingFieldType.LoginField).FirstOrDefault();
        // Without a login attribute there is no filter to build, so this is treated as an
        // authentication failure.
        if (string.IsNullOrWhiteSpace(loginField))
        {
            _logger.LogError("Login mapping is empty");
            throw new UnauthorizedAccessException("Login error. Login mapping is empty");
        }

        var searchConstraints = new LdapSearchConstraints
        {
            ReferralFollowing = true,
        };

        // The user name is escaped so characters like * or ( in a login cannot widen or alter the
        // filter.
        var escapedUserName = EscapeLdapFilterValue(userName);
        // Format arguments are the login attribute, the escaped user name and, when configured,
        // the extra SearchFilter, which is inserted as given.
        var filter = string.IsNullOrWhiteSpace(settings.SearchFilter)
            ? string.Format(AuthConstants.LdapQueries.UserByField, loginField, escapedUserName)
            : string.Format(AuthConstants.LdapQueries.UserByFieldWithFilter, loginField, escapedUserName, settings.SearchFilter);

        _logger.LogDebug("Using LDAP filter '{}'", filter);

        var result =
            connection.Search(settings.BaseDn, LdapConnection.ScopeSub, filter, attrs, false, searchConstraints);

        // More than one match is refused, so a login must resolve to exactly one entry. Zero
        // matches fall through to the trusted-domain search.
        var (matchedEntry, matchedCount) = ReadFirstLdapEntry(result);
        switch (matchedCount)
        {
            case > 1:
                _logger.LogError("Login '{}' isn't unique. Found few users", userName);
                throw new UnauthorizedAccessException("Login isn't unique. Found few users");

            case 1:
                return matchedEntry;
        }

        // Also find users in subdomains
        var subLdapResults = connection.Search(settings.BaseDn,
            LdapConnection.ScopeSub,
            "(objectClass=trustedDomain)",
            new[] {"trustPartner"},
            false,
            searchConstraints);

        // A single copy is reused for every trust partner, and only its BaseDn is changed, so
        // host, port and root credentials stay those of the settings passed in.
        var subLdapSettings = settings.ShallowCopy();
        while (subLdapResults.HasMore())
        {
            var subDomain = subLdapResults.Next().GetAttribute("trustPartner").StringValue;
            // Comparison is case-insensitive through the set's comparer, which stops cycles
            // between domains that trust each other.
            if (visitedHosts.Contains(subDomain))
            {
                continue;
            }

            subLdapSettings.BaseDn = GetBaseDnFromHost(subDomain);
            try
            {
                using var subConnection = CreateConnection(subLdapSettings);

                Authenticate(subConnection, subLdapSettings.RootUserDn, subLdapSettings.RootUserPassword);

                // A subdomain is marked visited only after connecting and binding succeed, so one
                // that failed can be tried again via another trust path.
                visitedHosts.Add(subDomain);

                // The recursion searches the subdomain and then its own trusts, depth-first. The
                // first non-null entry found anywhere ends the whole search.
                var subEntry = SearchUserIncludeSubDomains(subConnection, subLdapSettings, userName, attrs, mappings,
                    visitedHosts);
                if (subEntry != null)
                {
                    return subEntry;
                }
            }
            catch (Exception e)
            {
                // Unreachable or failing subdomains, including ones where the login is not unique,
                // are logged at information level and skipped.
                _logger.LogInformation(e, "Couldn't connect to subdomain: {}, dn: {}", subDomain,
                    subLdapSettings.BaseDn);
            }
        }

        return null;
    }

    private (LdapEntry entry, int count) ReadFirstLdapEntry(ILdapSearchResults searchResults)
    {
        // Counts only entries actually read. Example: entry A, then a referral error, then entry B
        // gives count 2 with A returned, so the caller rejects it as non-unique.
        var userCount = 0;
        LdapEntry matchedEntry = null;
        while (searchResults.HasMore())
        {
            LdapEntry entry = null;
            try
            {
                entry = searchResults.Next();
                userCount++;
            }
            catch (LdapReferralException e)
            {
                // A referral that cannot be followed is logged and neither counted nor returned,
                // and reading continues with the remaining results.
                _logger.LogDebug(e, "Referral following error");
            }

            if (matchedEntry == null && entry != null)
            {
                matchedEntry = entry;
            }
        }

        return (matchedEntry, userCount);
    }

    /// <summary>
    /// Escapes the filter special characters backslash, asterisk, parentheses and NUL as backslash
    /// plus two hex digits. Example: "a*(b)" becomes "a\2a\28b\29".
    /// </summary>
    private static string EscapeLdapFilterValue(string value)
    {
        // Null or empty input is returned as is; no other characters are changed.
        if (string.IsNullOrEmpty(value))
        {
            return value;
        }

        var builder = new StringBuilder(value.Length);
        foreach (var c in value)
        {
            switch (c)
            {
                case '\\': builder.Append("\\5c"); break;
                case '*': builder.Append("\\2a"); break;
                case '(': builder.Append("\\28"); break;
                case ')': builder.Append("\\29"); break;
                case '\0': builder.Append("\\00"); break;
                default: builder.Append(c); break;
            }
        }

        return builder.ToString();
    }

    /// <summary>
    /// Turns a dotted domain name into a domain-component DN. Example: "a.b.c" becomes
    /// "dc=a,dc=b,dc=c".
    /// </summary>
    private static string GetBaseDnFromHost(string host)
    {
        var splitHost = host.Split('.');
        return string.Join(",", splitHost.Select(s => "dc=" + s));
    }

    /// <summary>
    /// Returns null for null input rather than an empty array. Fields with blank names or null
    /// value lists are left out of the requested attributes.
    /// </summary>
    public static string[] GetMappingFields(IEnumerable<RoleMapping> roleMappings)
    {
        if (roleMappings == null)
        {
            return default;
        }

        return roleMappings
            .Where(x => !string.IsNullOrWhiteSpace(x.Field))
            .Where(x => x.Values != null)
            .Select(x => x.Field)
            .ToArray();
    }
}
