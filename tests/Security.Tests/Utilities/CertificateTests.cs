/*
 * Checks certificate loading and validation using throwaway self-signed RSA certificates made by
 * Make. File loading is driven by environment variables, which WithEnvironment sets for one action
 * and then restores. The store tests add to the current user's My or Root store and undo the
 * change in finally blocks. The collection attribute stops these tests from running in parallel
 * with others in the same collection, which matters because environment variables are
 * process-wide.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using AI.Common.PathUtils;
using AI.Enterprise.Utilities.Certificates;
using AI.Enterprise.Utilities.Exceptions;
using Xunit;

namespace Security.Tests.Utilities;

/// <summary>
/// Certificates are made here; the store tests use the current user's stores and remove what they add.
/// </summary>
[Collection("ENC_CERT_PATH")]
public class CertificateTests
{
    /// <summary>
    /// Set on the store test's certificate so that a lookup for server authentication rejects it.
    /// </summary>
    private const string ClientAuthenticationOid = "1.3.6.1.5.5.7.3.2";

    /// <summary>
    /// Validity runs from fromDays to toDays relative to now, so negative values lie in the past:
    /// -30 and -1 give a certificate that expired a day ago. A non-null eku adds a non-critical
    /// enhanced key usage holding only that OID.
    /// </summary>
    private static X509Certificate2 Make(string name, int fromDays, int toDays, string eku = null)
    {
        using var rsa = RSA.Create(2048);
        var request = new CertificateRequest($"CN={name}", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        if (eku != null)
        {
            request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid(eku) }, false));
        }
        return request.CreateSelfSigned(DateTimeOffset.Now.AddDays(fromDays), DateTimeOffset.Now.AddDays(toDays));
    }

    private static void WithEnvironment(Dictionary<string, string> variables, Action action)
    {
        // Saves each variable's current value, null when unset, so the finally block can restore
        // it even if the action throws. Setting a variable to null removes it.
        var saved = variables.Keys.ToDictionary(x => x, Environment.GetEnvironmentVariable);
        try
        {
            foreach (var (name, value) in variables)
            {
                Environment.SetEnvironmentVariable(name, value);
            }
            action();
        }
        finally
        {
            foreach (var (name, value) in saved)
            {
                Environment.SetEnvironmentVariable(name, value);
            }
        }
    }

    [Fact]
    public void LoadsFromTheFilesThatTheEnvironmentNames()
    {
        // Files go into a random temp directory that the finally block deletes.
        var dir = SystemPath.CreateRandomTempDirectory();
        try
        {
            using var ssl = Make("ssl", -1, 30);
            var pfx = dir.Append("ssl.pfx");
            // The SSL certificate is written with its key as a PFX protected by a password.
            File.WriteAllBytes(pfx.ToString(), ssl.Export(X509ContentType.Pfx, "secret"));
            using var enc = Make("enc", -1, 30);
            var pem = dir.Append("enc.pem");
            var key = dir.Append("enc.key");
            // The encryption certificate is split into a PEM certificate file and a separate
            // PKCS#8 PEM key file, which the loader must pair up.
            pem.WriteAllText(enc.ExportCertificatePem());
            key.WriteAllText(enc.GetRSAPrivateKey().ExportPkcs8PrivateKeyPem());

            WithEnvironment(new() { ["SSL_CERT_PATH"] = pfx.ToString(), ["SSL_CERT_PASSWORD"] = "secret", ["ENC_CERT_PATH"] = pem.ToString(), ["ENC_PRIVATE_KEY_PATH"] = key.ToString() }, () =>
            {
                using var loadedSsl = CertificateHelper.LoadSslCertificate();
                using var loadedEnc = CertificateHelper.LoadEncryptionCertificate();
                Assert.Equal(ssl.Thumbprint, loadedSsl.Thumbprint);
                Assert.True(loadedSsl.HasPrivateKey);
                Assert.Equal(enc.Thumbprint, loadedEnc.Thumbprint);
                // Encrypting with the original certificate and decrypting with the loaded one
                // shows the loaded private key is the matching one.
                Assert.Equal("hello", CertificateCryptoHelper.DecryptString(loadedEnc, CertificateCryptoHelper.EncryptString(enc, "hello")));
            });
            // A path to a file that does not exist raises CertificateLoadException.
            WithEnvironment(new() { ["SSL_CERT_PATH"] = dir.Append("missing.pfx").ToString() }, () =>
                Assert.Throws<CertificateLoadException>(CertificateHelper.LoadSslCertificate));
            // The key file given as the certificate, with the key path variable removed, yields an
            // "Unsupported format" message.
            WithEnvironment(new() { ["ENC_CERT_PATH"] = key.ToString(), ["ENC_PRIVATE_KEY_PATH"] = null }, () =>
                Assert.Contains("Unsupported format", Assert.Throws<CertificateLoadException>(CertificateHelper.LoadEncryptionCertificate).Message));
        }
        finally
        {
            dir.Delete();
        }
    }

    [Fact]
    public void LoadsFromTheStoreByThumbprint()
    {
        using var client = Make("security-tests-client", -1, 30, ClientAuthenticationOid);
        CertificateHelper.AddCertificateToStore(client, StoreName.My, StoreLocation.CurrentUser);
        try
        {
            // With true, the untrusted self-signed certificate is still found by its thumbprint.
            using var found = CertificateHelper.LoadFromStore(StoreName.My, StoreLocation.CurrentUser, true, client.Thumbprint);
            Assert.Equal(client.Thumbprint, found.Thumbprint);
            // Its key usage is client authentication only, so it is no server certificate.
            Assert.Null(CertificateHelper.LoadFromStore(StoreName.My, StoreLocation.CurrentUser, true, client.Thumbprint, forServerAuth: true));
            // Self-signed and trusted by no one: not found when only valid certificates are asked for.
            Assert.Throws<CertificateLoadException>(() => CertificateHelper.LoadFromStore(StoreName.My, StoreLocation.CurrentUser, false, client.Thumbprint));
        }
        finally
        {
            // Removes exactly what was added above, leaving the user's store as it was.
            CertificateHelper.RemoveCertificates(StoreName.My, StoreLocation.CurrentUser, new[] { client });
        }
    }

    [Fact]
    public void ValidatorRejectsMissingExpiredAndUntrustedCertificatesAndPassesATrustedOne()
    {
        var dir = SystemPath.CreateRandomTempDirectory();
        // One certificate whose window has ended, one current but trusted by no store, and one
        // current that is added to the trusted root store.
        using var expired = Make("security-tests-expired", -30, -1);
        using var untrusted = Make("security-tests-untrusted", -1, 30);
        using var good = Make("security-tests-good", -1, 30);
        // The copy built from RawData holds only the public certificate, so no private key goes
        // into the root store.
        CertificateHelper.AddCertificateToStore(new X509Certificate2(good.RawData), StoreName.Root, StoreLocation.CurrentUser);
        try
        {
            // Writes the certificate as a PFX named by its simple name, protected with "pw", and
            // returns the path.
            string Save(X509Certificate2 certificate)
            {
                var path = dir.Append(certificate.GetNameInfo(X509NameType.SimpleName, false) + ".pfx").ToString();
                File.WriteAllBytes(path, certificate.Export(X509ContentType.Pfx, "pw"));
                return path;
            }

            var validator = new CertificateValidator();
            Assert.Equal(ValidationErrorType.FileNotFound, validator.Validate(dir.Append("none.pfx").ToString(), "pw").ErrorType);
            Assert.Equal(ValidationErrorType.Expired, validator.Validate(Save(expired), "pw").ErrorType);
            Assert.Equal(ValidationErrorType.Invalid, validator.Validate(Save(untrusted), "pw").ErrorType);
            // Saving the same certificate again rewrites the same file, so the password alone
            // separates this Unknown case from the Invalid one above.
            Assert.Equal(ValidationErrorType.Unknown, validator.Validate(Save(untrusted), "wrong").ErrorType);
            var result = validator.Validate(Save(good), "pw");
            // The message is passed so that a failure shows why the trusted certificate was
            // rejected.
            Assert.True(result.IsValid, result.Message);
        }
        finally
        {
            // Removes the root added above, matched through the original certificate.
            CertificateHelper.RemoveCertificates(StoreName.Root, StoreLocation.CurrentUser, new[] { good });
            dir.Delete();
        }
    }
}
