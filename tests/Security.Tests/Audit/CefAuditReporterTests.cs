/*
 * Routes CefAuditReporter output through an in-memory NLog setup and checks three things: the CEF
 * lines it writes, how it rejects or logs bad events, and how an auth provider maps to an audit
 * subject. Audit lines stay in the 'audit' target because the SyslogCef logger is final. Every
 * other logger lands in 'errors', including the reporter's own error logging. Subjects that are
 * not passed in come from the ContextProvider instances registered for source and target.
 */
using AI.Domain.ExternalAuth;
using AI.Enterprise.Audit;
using AI.Enterprise.Audit.Cef;
using AI.Enterprise.Audit.Subjects;
using AuthProviderScheme = AI.Enterprise.Configuration.AuthProviderScheme;
using LdapSettings = AI.Enterprise.Security.Settings.LdapSettings;
using OpenIdSettings = AI.Enterprise.Security.Settings.OpenIdSettings;
using Saml2Settings = AI.Enterprise.Security.Settings.Saml2Settings;
using NLog.Extensions.Logging;
using Security.Tests.Logging;
using Xunit;

namespace Security.Tests.Audit;

public class CefAuditReporterTests
{
    /// <summary>
    /// The cef-message layout takes hostname=web01, which shows as dsthost when an event gives no
    /// destination. Errors are written as logger, message and exception message joined by '|'.
    /// </summary>
    private readonly NLog.LogFactory _factory = NLogConfigs.FromXml(
        "<target xsi:type='Memory' name='audit' layout='${cef-message:hostname=web01}' />" +
        "<target xsi:type='Memory' name='errors' layout='${logger}|${message}|${exception:format=Message}' />",
        "<logger name='SyslogCef' minlevel='Trace' writeTo='audit' final='true' />" +
        "<logger name='*' minlevel='Trace' writeTo='errors' />");

    private readonly ContextProvider<AuditInitiator> _sources = new(() => new AuditInitiator(new Guid("00000000-0000-0000-0000-00000000002a")));
    private readonly ContextProvider<AuditSubject> _targets = new(() => new AuditSubject { Object = "settings" });

    /// <summary>
    /// Built on this instance's factory; xUnit creates a new class instance for each test, so the
    /// memory targets start empty.
    /// </summary>
    private CefAuditReporter Reporter() =>
        new(new NLogLoggerFactory(new NLogLoggerProvider(new NLogProviderOptions(), _factory)),
            new AuditInfoProviderFactory().RegisterSourceInfoProvider(_sources).RegisterTargetInfoProvider(_targets))
        {
            IsEnabled = true
        };

    [Fact]
    public async Task AuditEventComesOutAsCefLine()
    {
        var reporter = Reporter();

        await reporter.LogInfoAsync(("Login", "User login"), "/Authentication/Login", "User signed in",
            new AuditInitiator("7") { Name = "alice", Email = "", Enriched = true },
            new AuditSubject { Object = "provider=1", Destination = "ldap.local", Enriched = true });
        // Only the message goes into msg, and the exception's text "late" does not appear in the
        // line.
        await reporter.LogErrorAsync(AuditEvent.Authentication, "/Authentication/Login", "Login failed", new TimeoutException("late"));

        var lines = NLogConfigs.Lines(_factory, "audit");
        Assert.Equal(2, lines.Count);
        // Severity is 3 for info and 5 for errors, and '=' inside a value is escaped as '\='. The
        // initiator passed in is already marked Enriched, so it keeps the name alice.
        Assert.Matches(@"^CEF:0\|EXAMPLE VENDOR\|APPLICATION INSPECTOR\|1\.0\.0\.0\|Login\|User login\|3\|end=[-0-9]+ [:.0-9]+\+00 " +
                       @"suid=7 suser=alice obj=provider\\=1 dsthost=ldap\.local cat=/Authentication/Login outcome=Success msg=User signed in$", lines[0]);
        // Subjects not given are read from the context and enriched by their providers.
        Assert.Matches(@"\|Authentication\|Authentication\|5\|end=[-0-9]+ [:.0-9]+\+00 dsthost=web01 " +
                       @"suid=00000000-0000-0000-0000-00000000002a suser=enriched obj=settings cat=/Authentication/Login outcome=Failed msg=Login failed$", lines[1]);
        Assert.Empty(NLogConfigs.Lines(_factory, "errors"));
    }

    [Fact]
    public async Task ReporterRefusesIncompleteEvents()
    {
        var reporter = Reporter();

        // While auditing is off, even an event with an empty catalog passes without an exception,
        // so the argument checks are skipped.
        reporter.IsEnabled = false;
        await reporter.LogInfoAsync("Login", "", "ignored while auditing is off");
        reporter.IsEnabled = true;

        // An empty catalog, or a name tuple with an empty second part, is rejected with
        // ArgumentException before anything is written.
        await Assert.ThrowsAsync<ArgumentException>(() => reporter.LogInfoAsync("Login", "", "no catalog"));
        await Assert.ThrowsAsync<ArgumentException>(() => reporter.LogInfoAsync(("Login", ""), "/c", "no name"));

        // Failures past the checks are logged under the reporter's own category, not thrown.
        await reporter.LogInfoAsync("Login", "/c", "no object", dst: new AuditSubject { Enriched = true });
        // An initiator field named "cat" clashes with the category key the reporter adds, which
        // gives the duplicate-key error.
        await reporter.LogInfoAsync("Login", "/c", "key clash", new AuditInitiator { ["cat"] = "x", Enriched = true });

        Assert.Empty(NLogConfigs.Lines(_factory, "audit"));
        var errors = NLogConfigs.Lines(_factory, "errors");
        Assert.Equal(2, errors.Count);
        Assert.All(errors, e => Assert.StartsWith("AI.Enterprise.Audit.Cef.CefAuditReporter|Failed to log audit event 'Login'", e));
        Assert.EndsWith("no object|Audit object not defined", errors[0]);
        Assert.Contains("key clash|An item with the same key has already been added", errors[1]);
    }

    [Fact]
    public void AuthProviderMapsToSubjectWithItsHost()
    {
        // Object takes the provider Id, and Destination is read from the settings of the chosen
        // scheme.
        AuditSubject Map(AuthProviderScheme scheme, string address) => new AuthProvider
        {
            Id = "p1", Scheme = scheme,
            LdapSettings = new LdapSettings { Host = address },
            OpenIdSettings = new OpenIdSettings { Authority = address },
            Saml2Settings = new Saml2Settings { SingleSignOnDestination = address }
        }.MapToAuditSubject();

        var ldap = Map(AuthProviderScheme.Ldap, "dc01.corp");
        Assert.Equal(("p1", "dc01.corp", true), (ldap.Object, ldap.Destination, ldap.Enriched));
        // For OpenID Connect the authority URL is cut down to its host, dropping scheme, port and
        // path. A SAML destination that is not an absolute URL is kept whole, and null becomes "".
        Assert.Equal("id.example", Map(AuthProviderScheme.OpenIdConnect, "https://id.example:8443/realms/main").Destination);
        Assert.Equal("sso/login", Map(AuthProviderScheme.Saml2, "sso/login").Destination);
        Assert.Equal("", Map(AuthProviderScheme.Saml2, null).Destination);
    }

    /// <summary>
    /// Hands out the subject of the current context and enriches subjects with a name.
    /// </summary>
    private sealed class ContextProvider<T>(Func<T> fromContext) : ISubjectInfoProvider<T> where T : class, ISubject
    {
        /// <summary>
        /// Calls the factory on every request, so each event without a subject gets a fresh object.
        /// </summary>
        public Task<T> GetSubjectInfoFromContextAsync() => Task.FromResult(fromContext());

        /// <summary>
        /// Marks any subject as enriched but changes the name only of initiators, which is where
        /// suser=enriched in the second line comes from.
        /// </summary>
        public Task EnrichSubjectInfoAsync(T subject)
        {
            if (subject is AuditInitiator initiator)
            {
                initiator.Name = "enriched";
            }

            subject.Enriched = true;
            return Task.CompletedTask;
        }

        public bool CanEnrichSubjectInfoFromCurrentContext() => true;
    }
}
