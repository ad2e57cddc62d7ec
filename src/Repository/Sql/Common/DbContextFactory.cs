/*
 * Builds LinqToDB connection options for PostgreSQL once, in the constructor, and hands out new
 * DataConnection instances from them. When a root certificate is given, the connection string's
 * verify modes are lowered to Require and the certificate check moves into a validation callback
 * that trusts only that root. A client certificate is supplied through a second callback. Both
 * callbacks are set on each Npgsql connection just before it opens. GetOptions adds trace logging
 * per call, and the optional retry policy is fixed at construction.
 */
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using LinqToDB;
using LinqToDB.Data;
using Microsoft.Extensions.Logging;
using Npgsql;

namespace Repository.Sql.Common;

/// <summary>
/// Concrete factory for plain DataConnection: each CreateContext call returns a new connection
/// built from the shared options, and the caller disposes it.
/// </summary>
public sealed class DbContextFactory : DbContextFactory<DataConnection>
{
    public DbContextFactory(string connectionString, X509Certificate2? clientCert = null, X509Certificate2? rootCert = null, RetryPolicy? retryPolicy = null, ILogger? logger = null)
        : base(connectionString, clientCert, rootCert, retryPolicy, logger) { }

    public override DataConnection CreateContext(ILogger? logger = null)
    {
        return new DataConnection(GetOptions(logger));
    }
}

public abstract class DbContextFactory<T>
    where T : DataConnection
{
    /// <summary>
    /// Built once in the constructor and used as the starting point of every GetOptions call.
    /// </summary>
    private readonly DataOptions _dataOptions;
    private readonly ILogger? _logger;

    protected DbContextFactory(
        string connectionString,
        X509Certificate2? clientCert = null, X509Certificate2? rootCert = null, RetryPolicy? retryPolicy = null, ILogger? logger = null)
    {
        _logger = logger;
        var builder = new NpgsqlConnectionStringBuilder(connectionString);
        RemoteCertificateValidationCallback? validationCertCallback = null;
        if (rootCert != null)
        {
            // With a root certificate, VerifyCA and VerifyFull become Require so the certificate
            // check is done by the callback below instead; every other mode is kept as it is.
            var adjustedSslMode = builder.SslMode switch
            {
                SslMode.VerifyCA => SslMode.Require,
                SslMode.VerifyFull => SslMode.Require,
                var value => value
            };
            var verifyFull = false;
            // verifyFull is true only when the mode was lowered from VerifyFull, so a root
            // certificate used with Require or VerifyCA accepts a host name mismatch.
            if (adjustedSslMode != builder.SslMode)
            {
                verifyFull = builder.SslMode == SslMode.VerifyFull;
                builder.SslMode = adjustedSslMode;
            }

            validationCertCallback = SslRootValidation(verifyFull, rootCert);
        }
        ProvideClientCertificatesCallback? provideClientCertCallback = null;
        if (clientCert != null)
        {
            provideClientCertCallback = ProvideClientCertificate(clientCert);
        }
        // The callbacks are captured here and set on every connection in
        // UseBeforeConnectionOpened, because they are properties of the Npgsql connection, not
        // connection string settings.
        var options = new DataOptions()
            .UsePostgreSQL(builder.ConnectionString)
            .UseBeforeConnectionOpened(
                x =>
                {
                    // The cast relies on the PostgreSQL provider chosen by UsePostgreSQL above.
                    var conn = (NpgsqlConnection)x;
                    if (validationCertCallback != null)
                    {
                        conn.UserCertificateValidationCallback = validationCertCallback;
                    }
                    if (provideClientCertCallback != null)
                    {
                        conn.ProvideClientCertificatesCallback = provideClientCertCallback;
                    }
                }
            );
        // Without a policy, failures are raised without retrying.
        if (retryPolicy != null)
        {
            options = options.UseRetryPolicy(retryPolicy);
        }

        _dataOptions = options;
    }

    public abstract T CreateContext(ILogger? logger = null);

    protected virtual DataOptions GetOptions(ILogger? logger = null)
    {
        var options = _dataOptions;
        // A logger given to the constructor wins over the one passed per call; trace output is
        // attached only when that logger has Trace enabled, and LinqToDB messages at
        // TraceLevel.Info are forwarded as LogTrace entries.
        var currentLogger = _logger ?? logger;
        // ReSharper disable once InvertIf
        // ReSharper disable once ConditionIsAlwaysTrueOrFalse
        // ReSharper disable once ConditionIsAlwaysTrueOrFalseAccordingToNullableAPIContract
        if (currentLogger != null && currentLogger.IsEnabled(LogLevel.Trace))
        {
            options = options
                .UseTraceLevel(System.Diagnostics.TraceLevel.Info)
                .UseTraceWith(
                (
                    message,
                    _,
                    _
                    ) =>
                {
                    currentLogger.LogTrace(message);
                }
            );
        }
        return options;
    }

    /// <summary>
    /// Returns a callback that adds the client certificate to the collection offered to the server,
    /// skipping it when it is already present so it is never listed twice.
    /// </summary>
    private static ProvideClientCertificatesCallback ProvideClientCertificate(X509Certificate2 clientCert)
    {
        return (certificates) =>
        {
            if (certificates.Contains(clientCert))
            {
                return;
            }
            certificates.Add(clientCert);
        };
    }

    /// <summary>
    /// Accepts a certificate with no policy errors. With verifyFull off, a name mismatch alone is
    /// accepted; with it on, any name mismatch is rejected. Remaining errors are settled by
    /// rebuilding the chain with caCertificate as the only trusted root, so an untrusted-root error
    /// passes when the server's chain ends at that CA.
    /// </summary>
    private static RemoteCertificateValidationCallback SslRootValidation(bool verifyFull, X509Certificate2 caCertificate)
    {
        return (
            _,
            certificate,
            chain,
            sslPolicyErrors
            ) =>
        {
            if (certificate == null || chain == null)
            {
                return false;
            }

            if (sslPolicyErrors == SslPolicyErrors.None)
            {
                return true;
            }

            if (verifyFull == false && sslPolicyErrors == SslPolicyErrors.RemoteCertificateNameMismatch)
            {
                return true;
            }

            if (verifyFull && sslPolicyErrors.HasFlag(SslPolicyErrors.RemoteCertificateNameMismatch))
            {
                return false;
            }

            var customCa = new X509Certificate2Collection
            {
                caCertificate
            };
            chain.ChainPolicy.CustomTrustStore.AddRange(customCa);
            chain.ChainPolicy.TrustMode = X509ChainTrustMode.CustomRootTrust;
            chain.ChainPolicy.ExtraStore.AddRange(customCa);
            // A certificate that is not already an X509Certificate2 is wrapped so the chain can be
            // built from it, and the outcome of that custom-root build is the verdict.
            return chain.Build(certificate as X509Certificate2 ?? new X509Certificate2(certificate));
        };
    }
}
