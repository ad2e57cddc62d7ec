/*
 * Locates, loads and manages X509 certificates from two sources: the OS certificate stores,
 * searched by thumbprint or subject name, and files whose paths come from environment variables.
 * LoadFromStore can narrow thumbprint matches to those usable for server authentication, returns
 * the one that expires last and disposes every other match. The public Load...Certificate methods
 * each pass their own set of variable names to LoadCertificateFromEnvironment, which reads them
 * through GetEnvironmentVariable. That reader shares one process-wide dictionary, so each variable
 * name is logged to the console only the first time it is read, with password values masked.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using AI.Enterprise.Utilities.Exceptions;

namespace AI.Enterprise.Utilities.Certificates;

/// <summary>
/// Helper class for working with x509 certificates
/// </summary>
public static class CertificateHelper
{
    /// <summary>
    /// Holds the names of environment variables already logged. Only the keys are checked; the
    /// stored flag is never read back. Being static, it lasts for the life of the process.
    /// </summary>
    private static readonly ConcurrentDictionary<string, bool> _envVariablesToOutput = new();
    private const string ServerAuthenticationOid = "1.3.6.1.5.5.7.3.1";
    private const string SslCertificateEnvironment = "SSL_CERT_PATH";
    private const string SslPrivateKeyEnvironment = "SSL_PRIVATE_KEY_PATH";
    private const string SslCertificatePasswordEnvironment = "SSL_CERT_PASSWORD";
    private const string EncryptionCertificateEnvironment = "ENC_CERT_PATH";
    private const string EncryptionPrivateKeyEnvironment = "ENC_PRIVATE_KEY_PATH";
    private const string InternalCertificateEnvironment = "INTERNAL_CERT_PATH";
    private const string InternalCertificatePasswordEnvironment = "INTERNAL_CERT_PASSWORD";
    private const string VaultClientCertificateEnvironment = "VAULT_CLIENT_CERT_PATH";
    private const string VaultClientPrivateKeyEnvironment = "VAULT_CLIENT_PRIVATE_KEY_PATH";
    private const string VaultClientCertificatePasswordEnvironment = "VAULT_CLIENT_CERT_PASSWORD";
    /// <summary>
    /// Printed in place of any value read with sensitive set.
    /// </summary>
    private const string EnvironmentSensitiveValue = "*****";

    /// <summary>
    /// Loads an X509 certificate from the store.
    /// </summary>
    /// <param name="storeName">Name of the store in which the certificate should resides.</param>
    /// <param name="storeLocation">Location of the cert store in which the certificate resides.</param>
    /// <param name="allowInvalid">Whether to allow loading a potential invalid certificate to memory.</param>
    /// <param name="thumbprint">Thumbprint of the certificate.</param>
    /// <param name="forServerAuth">Use server authentication flag.</param>
    /// <returns>The X509 certificate with the requested details.</returns>
    public static X509Certificate2 LoadFromStore(StoreName storeName, StoreLocation storeLocation, bool allowInvalid,
        string thumbprint, bool forServerAuth = false)
    {
        // A null, empty or whitespace thumbprint fails before any store is opened, and the
        // exception carries no message.
        if (string.IsNullOrWhiteSpace(thumbprint))
        {
            throw new CertificateLoadException();
        }

        using X509Store store = new(storeName, storeLocation);
        X509Certificate2Collection certificates = null;
        X509Certificate2 found = null;

        try
        {
            store.Open(OpenFlags.ReadOnly);
            // The last argument is validOnly. With allowInvalid false, the store returns only the
            // certificates the platform considers valid.
            certificates = store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, !allowInvalid);
            store.Close();

            if (certificates.Count == 0)
            {
                throw new CertificateLoadException("No certificate found with config subject");
            }

            IEnumerable<X509Certificate2> validCertificates = certificates.OfType<X509Certificate2>();
            if (forServerAuth)
            {
                validCertificates = validCertificates.Where(IsCertificateAllowedForServerAuth);
            }

            // Picks the latest NotAfter among the remaining candidates. If the server-auth filter
            // removed them all, MaxBy yields null, every match is disposed and null is returned
            // instead of an exception.
            found = validCertificates.MaxBy(certificate => certificate.NotAfter);
            return found;
        }
        finally
        {
            // Runs on success and on failure. Every match except the returned certificate is
            // disposed, so the caller owns only the result.
            DisposeCertificates(certificates, found);
        }
    }

    /// <summary>
    /// Load ssl certificate.
    /// </summary>
    /// <returns>The X509 certificate.</returns>
    public static X509Certificate2 LoadSslCertificate()
    {
        return LoadCertificateFromEnvironment(SslCertificateEnvironment, SslCertificatePasswordEnvironment, SslPrivateKeyEnvironment);
    }

    /// <summary>
    /// Load the certificate used to encryption.
    /// </summary>
    /// <returns>The X509 certificate.</returns>
    public static X509Certificate2 LoadEncryptionCertificate()
    {
        return LoadCertificateFromEnvironment(EncryptionCertificateEnvironment, null, EncryptionPrivateKeyEnvironment);
    }

    /// <summary>
    /// Load the internal certificate used to sign jwt tokens
    /// </summary>
    /// <returns>The X509 certificate.</returns>
    public static X509Certificate2 LoadInternalCertificate()
    {
        return LoadCertificateFromEnvironment(InternalCertificateEnvironment, InternalCertificatePasswordEnvironment);
    }

    /// <summary>
    /// Load certificate used to authenticate services with
    /// the default UiPath Vault certificate authority.
    /// </summary>
    /// <returns>The X509 certificate.</returns>
    public static X509Certificate2 LoadVaultClientCertificate()
    {
        return LoadCertificateFromEnvironment(VaultClientCertificateEnvironment, VaultClientCertificatePasswordEnvironment, VaultClientPrivateKeyEnvironment);
    }

    /// <summary>
    /// Matches the full subject distinguished name and includes invalid certificates. The returned
    /// collection is not disposed here, so the caller owns its certificates.
    /// </summary>
    public static X509Certificate2Collection FoundCertificatesBySubjectName(StoreName storeName, StoreLocation storeLocation, string name)
    {
        using X509Store store = new(storeName, storeLocation);
        store.Open(OpenFlags.ReadOnly);
        X509Certificate2Collection certificates = store.Certificates.Find(X509FindType.FindBySubjectDistinguishedName, name, false);
        store.Close();
        return certificates;
    }

    /// <summary>
    /// Removes the certificates in order and reports each removal. The first exception ends the
    /// loop, and certificates already removed stay removed. That exception goes to onErrorAction,
    /// or is dropped when onErrorAction is null. The store is closed in every case.
    /// </summary>
    public static void RemoveCertificates(StoreName storeName, StoreLocation storeLocation, IEnumerable<X509Certificate2> certificates, Action<X509Certificate2> onRemoveCertificateAction = null, Action<Exception> onErrorAction = null)
    {
        using X509Store store = new(storeName, storeLocation);
        try
        {
            store.Open(OpenFlags.ReadWrite);

            foreach (X509Certificate2 certificate in certificates)
            {
                store.Remove(certificate);

                if (onRemoveCertificateAction != null)
                {
                    onRemoveCertificateAction(certificate);
                }
            }
        }
        catch (Exception ex)
        {
            if (onErrorAction != null)
            {
                onErrorAction(ex);
            }
        }
        finally
        {
            store.Close();
        }
    }

    /// <summary>
    /// Insert given certificate into  given store.
    /// </summary>
    /// <param name="cert">Given certificate.</param>
    /// <param name="storeName">Store name.</param>
    /// <param name="storeLocation">Store location.</param>
    public static void AddCertificateToStore(X509Certificate2 cert, StoreName storeName, StoreLocation storeLocation)
    {
        using X509Store store = new(storeName, storeLocation);
        store.Open(OpenFlags.ReadWrite);
        store.Add(cert);
        store.Close();
    }

    /// <summary>
    /// Takes the last chain element as the root. If that element carries PartialChain status, the
    /// chain did not reach a root and null is returned.
    /// </summary>
    public static X509Certificate2 GetRootCertificate(X509Chain chain)
    {
        X509ChainElementCollection chainElements = chain.ChainElements;
        X509ChainElement root = chainElements[^1];

        if (!root.ChainElementStatus.Any(status => status.Status == X509ChainStatusFlags.PartialChain))
        {
            return root.Certificate;
        }

        return null;
    }

    public static X509Certificate2 GetRootCertificate(X509Certificate2 certificate)
    {
        // The root is judged only from the element statuses, not from the value Build returns. A
        // complete chain that ends in an untrusted root therefore still yields that root.
        X509Chain chain = X509Chain.Create();
        chain.Build(certificate);
        return GetRootCertificate(chain);
    }

    /// <summary>
    /// Returns null for a null or empty string and for any failure while decoding or loading, such
    /// as malformed base64 or a wrong password.
    /// </summary>
    public static X509Certificate2 ConstructFromBase64(string base64String, string password = null)
    {
        if (string.IsNullOrEmpty(base64String))
        {
            return null;
        }

        try
        {
            byte[] bytes = Convert.FromBase64String(base64String);
            return !string.IsNullOrEmpty(password)
                ? new X509Certificate2(bytes, password)
                : new X509Certificate2(bytes);
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Returns true when an EKU extension lists the server-auth OID, or when the certificate has no
    /// EKU extension at all. A certificate whose EKU extensions omit that OID is rejected.
    /// </summary>
    private static bool IsCertificateAllowedForServerAuth(X509Certificate2 certificate)
    {
        bool hasEkuExtension = false;
        foreach (X509EnhancedKeyUsageExtension extension in certificate.Extensions.OfType<X509EnhancedKeyUsageExtension>())
        {
            hasEkuExtension = true;
            System.Security.Cryptography.OidEnumerator oidEnumerator = extension.EnhancedKeyUsages.GetEnumerator();
            while (oidEnumerator.MoveNext())
            {
                if (oidEnumerator.Current.Value?.Equals(ServerAuthenticationOid, StringComparison.Ordinal) ?? false)
                {
                    return true;
                }
            }
        }

        return !hasEkuExtension; // Server auth should be allowed if cert doesn't specify ekus
    }

    private static void DisposeCertificates(X509Certificate2Collection certificates, X509Certificate2 except)
    {
        if (certificates == null)
        {
            return;
        }

        // Exclusion uses Equals rather than reference identity, so any certificate equal to the
        // returned one is also left undisposed.
        foreach (X509Certificate2 certificate in certificates.Where(certificate => !certificate.Equals(except)))
        {
            certificate.Dispose();
        }
    }

    /// <summary>
    /// An unset path variable yields null, which File.Exists rejects, so the error names an empty
    /// path. The extension test is exact and case-sensitive, so a file ending in .PFX is reported
    /// as unsupported.
    /// </summary>
    private static X509Certificate2 LoadCertificateFromEnvironment(string envPath, string envPassword = null, string envPrivateKeyPath = null)
    {
        string path = GetEnvironmentVariable(envPath);
        string password = GetEnvironmentVariable(envPassword, true);
        string privateKeyPath = GetEnvironmentVariable(envPrivateKeyPath);

        if (!File.Exists(path))
        {
            throw new CertificateLoadException($"Failed to load certificate: {path}. File doesn't exist");
        }

        if (Path.GetExtension(path) == ".pfx")
        {
            return new X509Certificate2(path, password);
        }

        if (Path.GetExtension(path) == ".pem")
        {
            if (privateKeyPath != null && !File.Exists(privateKeyPath))
            {
                throw new CertificateLoadException($"Failed to load private key: {privateKeyPath}. File doesn't exist");
            }

            // With no key variable set, privateKeyPath is null and the key is read from the
            // certificate PEM itself. A non-empty password selects the encrypted-PEM loader.
            return string.IsNullOrEmpty(password)
                ? X509Certificate2.CreateFromPemFile(path, privateKeyPath)
                : X509Certificate2.CreateFromEncryptedPemFile(path, password, privateKeyPath);
        }

        throw new CertificateLoadException($"Failed to load certificate: {path}. Unsupported format");
    }

    /// <summary>
    /// Returns null for an unset variable, for one set to an empty string, and for a null or empty
    /// name, which is never logged. Any other name is logged once: the first read prints the value
    /// or the mask, and later reads print nothing.
    /// </summary>
    private static string GetEnvironmentVariable(string variable, bool sensitive = false)
    {
        string value = !string.IsNullOrEmpty(variable)
            ? Environment.GetEnvironmentVariable(variable)
            : null;

        if (string.IsNullOrEmpty(value))
        {
            value = null;
        }

        if (string.IsNullOrEmpty(variable) || _envVariablesToOutput.ContainsKey(variable))
        {
            return value;
        }

        _envVariablesToOutput.TryAdd(variable, sensitive);
        string loggingValue = !sensitive ? value : EnvironmentSensitiveValue;
        Console.WriteLine($"Loaded ENV VARIABLE '{variable}': {loggingValue}");

        return value;
    }
}
