/*
 * Signs users in, checks passwords, extracts roles and syncs users against a live LDAP directory,
 * with NovellLdapProvider as the code under test. Each test builds a fresh provider whose CEF
 * audit reporter writes into the in-memory NLog target held in _audit. Settings reads the LDAP
 * host and ports from the SECURITY_TEST_LDAP variable. The first test reads the audit lines back
 * only after all its sign-in attempts, so the number and order of those attempts decide which
 * lines it expects.
 */
using AI.Domain.ExternalAuth.Enums;
using AI.Enterprise.Audit;
using AI.Enterprise.Audit.Cef;
using AI.Enterprise.Audit.Subjects;
using AI.Enterprise.Contracts.Model;
using AI.Enterprise.Security.Services;
using AI.Enterprise.Security.Settings;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Extensions.Logging.Abstractions;
using NLog.Extensions.Logging;
using Security.Tests.Logging;
using Xunit;

namespace Security.Tests.Security;

/// <summary>
/// Runs against the slapd that test.sh starts on 127.0.0.1 (ports in SECURITY_TEST_LDAP) with
/// the directory of directory.ldif beside this file.
/// </summary>
public class NovellLdapProviderTests
{
    private const string People = "ou=people,dc=security,dc=test";
    /// <summary>
    /// Base of the group DNs that RoleMappings match against the memberOf attribute.
    /// </summary>
    private const string Groups = "ou=groups,dc=security,dc=test";

    /// <summary>
    /// Ties the user fields to the uid, cn and mail attributes; the Login, Name and Email values
    /// the tests expect come from these.
    /// </summary>
    private static readonly UserMapping[] UserMappings =
    {
        new() { Field = UserMappingFieldType.LoginField, Value = "uid" },
        new() { Field = UserMappingFieldType.Name, Value = "cn" },
        new() { Field = UserMappingFieldType.Email, Value = "mail" },
    };

    /// <summary>
    /// Each entry turns membership of one group into a global role id: alice's expected roles 2 and
    /// 5 come from the Auditors and developers entries, and bob's 5 comes from developers alone.
    /// </summary>
    private static readonly RoleMapping[] RoleMappings =
    {
        new() { Field = "memberOf", Values = new[] { $"CN=Auditors,{Groups}" }, GlobalRoleId = 2 },
        new() { Field = "memberOf", Values = new[] { $"cn=managers,{Groups}" }, GlobalRoleId = 3 },
        new() { Field = "memberOf", Values = new[] { $"cn=developers,{Groups}" }, GlobalRoleId = 5 },
    };

    /// <summary>
    /// A memory target named audit keeps each CEF message, and final keeps the SyslogCef logger's
    /// events from any later rule.
    /// </summary>
    private readonly NLog.LogFactory _audit = NLogConfigs.FromXml(
        "<target xsi:type='Memory' name='audit' layout='${cef-message}' />",
        "<logger name='SyslogCef' minlevel='Trace' writeTo='audit' final='true' />");

    /// <summary>
    /// The provider's own log is discarded, so only audit events reach _audit; their source and
    /// target subjects come from NoContext.
    /// </summary>
    private NovellLdapProvider Provider() => new(NullLogger<NovellLdapProvider>.Instance,
        new CefAuditReporter(new NLogLoggerFactory(new NLogLoggerProvider(new NLogProviderOptions(), _audit)),
            new AuditInfoProviderFactory().RegisterSourceInfoProvider(new NoContext<AuditInitiator>()).RegisterTargetInfoProvider(new NoContext<AuditSubject>()))
        {
            // Switched on so that audit events are written, since the first test asserts two of
            // them.
            IsEnabled = true
        });

    private static LdapSettings Settings(bool useSsl = false, string searchFilter = null)
    {
        var ports = (Environment.GetEnvironmentVariable("SECURITY_TEST_LDAP")
            ?? throw new InvalidOperationException("SECURITY_TEST_LDAP is not set: run ./test.sh, which starts slapd")).Split(':');
        return new LdapSettings
        {
            Host = ports[0],
            Port = int.Parse(ports[1]),
            SslPort = int.Parse(ports[2]),
            UseSsl = useSsl,
            BaseDn = "dc=security,dc=test",
            RootUserDn = "cn=reader,dc=security,dc=test",
            RootUserPassword = "reader-secret",
            SearchFilter = searchFilter,
        };
    }

    [Fact]
    public async Task SignInWithRightAndWrongPassword()
    {
        var provider = Provider();
        var providerId = Guid.NewGuid();
        // Plain-port settings with an inetOrgPerson search filter, shared by every non-SSL call;
        // the SSL calls build their own settings without a filter.
        var settings = Settings(searchFilter: "(objectClass=inetOrgPerson)");

        var signedIn = await provider.AuthenticateAsync(providerId, settings, "alice", "alice-secret", UserMappings, RoleMappings);
        var user = Assert.IsType<User>(signedIn.User);
        Assert.Equal(("alice", "Alice Archer", "alice@security.test", false), (user.Login, user.Name, user.Email, user.IsRoot));
        // Returns nothing, so passing here means no exception was thrown for the right password.
        provider.ValidateCredentials(settings, "alice", "alice-secret", UserMappings);

        // Over SSL the server's self-signed certificate is refused until it is trusted.
        await Assert.ThrowsAsync<UnauthorizedAccessException>(() =>
            provider.AuthenticateAsync(providerId, Settings(useSsl: true), "bob", "bob-secret", UserMappings, RoleMappings));
        // The null-forgiving operator only silences the compiler: File.ReadAllText still throws if
        // SECURITY_TEST_LDAP_CERT is unset.
        using var certificate = X509Certificate2.CreateFromPem(File.ReadAllText(Environment.GetEnvironmentVariable("SECURITY_TEST_LDAP_CERT")!));
        // The current user's root store, so adding the server's certificate makes it trusted for
        // this user only.
        using var trusted = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
        trusted.Open(OpenFlags.ReadWrite);
        trusted.Add(certificate);
        try
        {
            signedIn = await provider.AuthenticateAsync(providerId, Settings(useSsl: true), "bob", "bob-secret", UserMappings, RoleMappings);
            Assert.Equal("Bob Baker", signedIn.User.Name);
        }
        finally
        {
            // Removed in finally so that the store is left as it was, even when the SSL sign-in
            // fails.
            trusted.Remove(certificate);
        }

        await Assert.ThrowsAsync<UnauthorizedAccessException>(() =>
            provider.AuthenticateAsync(providerId, settings, "alice", "bob-secret", UserMappings, RoleMappings));
        Assert.Throws<UnauthorizedAccessException>(() => provider.ValidateCredentials(settings, "alice", "bob-secret", UserMappings));
        // An unknown login gives null rather than an exception, unlike a wrong password.
        Assert.Null(await provider.AuthenticateAsync(providerId, settings, "mallory", "x", UserMappings, RoleMappings));
        // If a* were taken as a wildcard it could match alice; the null result shows it signs
        // nobody in, even with alice's password.
        Assert.Null(await provider.AuthenticateAsync(providerId, settings, "a*", "alice-secret", UserMappings, RoleMappings));

        Assert.Collection(NLogConfigs.Lines(_audit, "audit"),
            refused => Assert.Matches(@" suser=bob .* outcome=Failed msg=Login error\. Couldn't connect to host$", refused),
            audit => Assert.Matches($@"\|Authentication\|Authentication\|5\|.* suser=alice obj={providerId} dsthost=127\.0\.0\.1 " +
                                    @"cat=/Authentication/Login outcome=Failed msg=Login failed\. Invalid username or password$", audit));

        Assert.True(provider.TestConnection(settings));
        // Nothing listens on port 1, and that failure comes back as false rather than as an
        // exception.
        Assert.False(provider.TestConnection(new LdapSettings { Host = settings.Host, Port = 1, BaseDn = settings.BaseDn }));
    }

    [Fact]
    public void RolesComeFromTheUsersGroups()
    {
        var provider = Provider();

        // Role ids come back in the order of RoleMappings, so 2 comes before 5.
        Assert.Equal(new long[] { 2, 5 }, provider.ExtractRoles(Settings(), "alice", UserMappings, RoleMappings));
        Assert.Equal(new long[] { 5 }, provider.ExtractRoles(Settings(), "bob", UserMappings, RoleMappings));
        // With no mappings the result is null, not an empty array.
        Assert.Null(provider.ExtractRoles(Settings(), "bob", UserMappings, Array.Empty<RoleMapping>()));
    }

    [Fact]
    public void UserSyncFindsTheDirectorysUsers()
    {
        // Placeholder names that the sync replaces with the directory's names; carol has no
        // matching entry.
        var known = new[] { new User("alice", "A.", false), new User("bob", "B.", false), new User("carol", "C.", false) };
        foreach (var user in known)
        {
            // The ids let each result be matched back to the known user it came from.
            user.Id = Guid.NewGuid();
        }

        var found = Provider().ExtractUsersWithRoles(Settings(), known, UserMappings, RoleMappings).ToArray();

        // Only users found in the directory come back, in the order of the known list; each keeps
        // its id and takes its name from cn.
        Assert.Equal(new[] { (known[0].Id, "Alice Archer"), (known[1].Id, "Bob Baker") }, found.Select(x => (x.User.Id, x.User.Name)));
        Assert.Equal(new long[] { 5 }, found[1].GlobalRoleIds);
        Assert.Equal("alice", Provider().ExtractUser(Settings(), "alice", UserMappings).Login);
    }

    // The host's subject providers; the provider hands in its subjects filled in.
    private sealed class NoContext<T> : ISubjectInfoProvider<T> where T : class, ISubject, new()
    {
        /// <summary>
        /// Gives a new T with default values on each call; enrichment does nothing, and
        /// CanEnrichSubjectInfoFromCurrentContext reports false.
        /// </summary>
        public Task<T> GetSubjectInfoFromContextAsync() => Task.FromResult(new T());

        public Task EnrichSubjectInfoAsync(T subject) => Task.CompletedTask;

        public bool CanEnrichSubjectInfoFromCurrentContext() => false;
    }
}
