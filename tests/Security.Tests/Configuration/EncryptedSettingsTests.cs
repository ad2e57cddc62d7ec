/*
 * Creates a throwaway self-signed RSA certificate and key as PEM files and points ENC_CERT_PATH
 * and ENC_PRIVATE_KEY_PATH at them. It then encrypts values with the certificate and checks that
 * database connection strings and JWT settings come back decrypted. The previous variable values
 * are saved first and restored in finally. The ENC_CERT_PATH collection keeps xUnit from running
 * this class in parallel with others in that collection.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using AI.Enterprise.Configuration;
using AI.Enterprise.Configuration.Extensions;
using AI.Enterprise.Utilities.Certificates;
using Microsoft.Extensions.Configuration;
using Npgsql;
using Xunit;

namespace Security.Tests.Configuration;

/// <summary>
/// Secrets in the configuration are decrypted with the certificate that ENC_CERT_PATH names.
/// </summary>
[Collection("ENC_CERT_PATH")]
public class EncryptedSettingsTests
{
    [Fact]
    public void SecretsAreDecryptedWithTheEncryptionCertificate()
    {
        var dir = Directory.CreateTempSubdirectory();
        using var rsa = RSA.Create(2048);
        // The validity window runs from one day back to thirty days ahead, so the current time
        // always falls inside it.
        using var certificate = new CertificateRequest("CN=settings", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)
            .CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(30));
        var certificatePath = Path.Combine(dir.FullName, "enc.pem");
        var keyPath = Path.Combine(dir.FullName, "enc.key");
        File.WriteAllText(certificatePath, certificate.ExportCertificatePem());
        File.WriteAllText(keyPath, rsa.ExportPkcs8PrivateKeyPem());
        // Either value may be null. Restoring null removes the variable again.
        var saved = (Environment.GetEnvironmentVariable("ENC_CERT_PATH"), Environment.GetEnvironmentVariable("ENC_PRIVATE_KEY_PATH"));
        Environment.SetEnvironmentVariable("ENC_CERT_PATH", certificatePath);
        Environment.SetEnvironmentVariable("ENC_PRIVATE_KEY_PATH", keyPath);
        try
        {
            // Encryption uses only the certificate. Decryption later needs the key file named by
            // ENC_PRIVATE_KEY_PATH.
            string Encrypt(string value) => CertificateCryptoHelper.EncryptString(certificate, value);
            var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
            {
                ["DatabaseSettings:ConnectionString"] = "Host=db;Database=settings;Password=kept",
                ["DatabaseSettings:UserName"] = Encrypt("reader"),
                ["AuditDatabaseSettings:ConnectionString"] = "Host=db",
                ["AuditDatabaseSettings:UserName"] = Encrypt("writer"),
                ["AuditDatabaseSettings:Password"] = Encrypt("p;w"),
                ["JwtSettings:Issuer"] = "issuer",
                ["JwtSettings:Key"] = Encrypt("signing key"),
                ["KeylessJwtSettings:Issuer"] = "issuer",
            }).Build();

            // (Without a crypto provider, GetDatabaseConnectionString binds to the plain reader of ConfigurationExtensions.)
            var crypto = new SettingsCertificateCryptoProvider();
            // No Password in the section: the one in the connection string stays.
            var database = new NpgsqlConnectionStringBuilder(configuration.GetDatabaseSection().GetDatabaseConnectionString(crypto));
            // UserName from the section is decrypted and replaces any user in the string. Password
            // and Host come unchanged from the connection string, because the section has no
            // Password.
            Assert.Equal(("reader", "kept", "db"), (database.Username, database.Password, database.Host));
            var queue = new NpgsqlConnectionStringBuilder(configuration.GetSection("AuditDatabaseSettings").GetDatabaseConnectionString(crypto));
            // Both values come from the section. The password "p;w" reads back whole, so its
            // semicolon did not split the connection string.
            Assert.Equal(("writer", "p;w"), (queue.Username, queue.Password));

            // No crypto provider is passed here, yet the encrypted Key comes back as plain text.
            var jwt = configuration.GetJwtSettingsSection().GetJwtSettings();
            Assert.Equal(("issuer", "signing key"), (jwt.Issuer, jwt.Key));

            // A section without Key fails with NullReferenceException carrying the message "Key is
            // empty".
            Assert.Equal("Key is empty", Assert.Throws<NullReferenceException>(() => configuration.GetSection("KeylessJwtSettings").GetJwtSettings()).Message);
        }
        finally
        {
            // Restored even when an assertion fails, so the other tests in the collection see the
            // original paths.
            Environment.SetEnvironmentVariable("ENC_CERT_PATH", saved.Item1);
            Environment.SetEnvironmentVariable("ENC_PRIVATE_KEY_PATH", saved.Item2);
            dir.Delete(true);
        }
    }
}
