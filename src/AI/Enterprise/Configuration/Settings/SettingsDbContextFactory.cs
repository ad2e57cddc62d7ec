/*
 * Creates SettingsDbContext instances from the base factory's options. Those options are built
 * from the connection string, the optional client and root certificates, the retry policy and the
 * logger given here. Each CreateContext call returns a new context.
 */
using Microsoft.Extensions.Logging;
using Repository.Sql.Common;
using System.Security.Cryptography.X509Certificates;

namespace AI.Enterprise.Configuration.Settings;

public sealed class SettingsDbContextFactory : DbContextFactory<SettingsDbContext>
{
    public SettingsDbContextFactory(string connectionString,
        X509Certificate2? clientCert = null,
        X509Certificate2? rootCert = null,
        RetryPolicy? retryPolicy = null,
        ILogger? logger = null
        ) : base(connectionString, clientCert, rootCert, retryPolicy, logger)
    {
    }

    public override SettingsDbContext CreateContext(ILogger? logger = null) => new(GetOptions(logger));
}
