using System;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace AI.Enterprise.Utilities.Certificates;

/// <summary>
/// Intended to provide functions to sub-systems for configuration purpose
/// </summary>
public static class CertificateCryptoHelper
{
    /// <summary>
    /// Helper to decrypt value using certificate      
    /// </summary>
    /// <param name="certificate"> Certificate with private key </param>
    /// <param name="value"> Encrypted value </param>
    /// <returns> Decrypted string </returns>
    public static string DecryptString(X509Certificate2 certificate, string value)
    {
        // A null certificate and an empty value both raise ArgumentNullException.
        if (certificate == null)
        {
            throw new ArgumentNullException(nameof(certificate));
        }
        if (string.IsNullOrEmpty(value))
        {
            throw new ArgumentNullException(nameof(value));
        }
        // Checked before key access, because decryption needs the private key.
        if (!certificate.HasPrivateKey)
        {
            throw new Exception("Certificate does not contain a private key for decryption");
        }

        using System.Security.Cryptography.RSA privateKey = certificate.GetRSAPrivateKey();
        byte[] encryptedBits = Convert.FromBase64String(value);
        // PKCS#1 v1.5 padding must match the padding EncryptString uses, or decryption fails.
        byte[] decryptedBits = privateKey.Decrypt(encryptedBits, System.Security.Cryptography.RSAEncryptionPadding.Pkcs1);
        return Encoding.UTF8.GetString(decryptedBits);
    }

    /// <summary>
    /// Helper to encrypt string using certificate      
    /// </summary>
    /// <param name="certificate">Certificate with private key </param>
    /// <param name="value"> Value that will be encrypted </param>
    /// <returns> Encrypted value </returns>
    public static string EncryptString(X509Certificate2 certificate, string value)
    {
        if (certificate == null)
        {
            throw new ArgumentNullException(nameof(certificate));
        }
        if (string.IsNullOrEmpty(value))
        {
            throw new ArgumentNullException(nameof(value));
        }
        using System.Security.Cryptography.RSA privateKey = certificate.GetRSAPrivateKey();
        byte[] originalBits = Encoding.UTF8.GetBytes(value);
        // PKCS#1 v1.5 padding limits the plaintext to the key size in bytes minus 11, so a
        // 2048-bit key allows at most 245 UTF-8 bytes.
        byte[] encryptBits = privateKey.Encrypt(originalBits, System.Security.Cryptography.RSAEncryptionPadding.Pkcs1);
        return Convert.ToBase64String(encryptBits);
    }

    /// <summary>
    /// Helper to encrypt string using certificate      
    /// </summary>
    /// <param name="value"> Value that will be encrypted </param>
    /// <param name="thumbprint"> Certificate thumbprint </param>
    /// <param name="location"> Certificate storage location </param>
    /// <param name="storeName"> Certificate store name </param>
    /// <returns> Encrypted value </returns>
    public static string EncryptString(string value, string thumbprint, StoreLocation location, StoreName storeName)
    {
        using X509Store store = new(storeName, location);
        store.Open(OpenFlags.ReadOnly);
        // Finds matches whether or not they are valid, and the first match is used even when
        // several certificates share the thumbprint.
        X509Certificate2Collection certCollection = store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, false);
        store.Close();
        if (certCollection.Count == 0)
        {
            throw new Exception("No certificate found with config subject");
        }
        string response = EncryptString(certCollection[0], value);
        // Writes the result to the console as well as returning it.
        Console.WriteLine(response);
        // The store returns new certificate objects, so all of them are disposed once the value is
        // produced.
        foreach (X509Certificate2 certificate in certCollection)
        {
            certificate.Dispose();
        }
        return response;
    }

    /// <summary>
    /// Helper to decrypt string using certificate      
    /// </summary>
    /// <param name="value">Encrypted value.</param>
    /// <param name="thumbprint">Certificate thumbprint. </param>
    /// <param name="location">Certificate storage location.</param>
    /// <param name="storeName">Certificate store name.</param>
    /// <returns> Decrypted string </returns>
    public static string DecryptString(string value, string thumbprint, StoreLocation location, StoreName storeName)
    {
        using X509Store store = new(storeName, location);
        store.Open(OpenFlags.ReadOnly);
        // Lookup is the same as in EncryptString, so a value encrypted with a thumbprint decrypts
        // with that same thumbprint.
        X509Certificate2Collection certCollection = store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, false);
        store.Close();
        if (certCollection.Count == 0)
        {
            throw new Exception("No certificate found with config subject");
        }
        string response = DecryptString(certCollection[0], value);
        // Writes the decrypted text to the console.
        Console.WriteLine(response);
        foreach (X509Certificate2 certificate in certCollection)
        {
            certificate.Dispose();
        }
        return response;
    }
}
