/*
 * Encrypts and decrypts settings strings with the encryption certificate that CertificateHelper
 * loads on every call; the configuration argument is not read, so the one-argument overloads just
 * pass null.
 */
using AI.Enterprise.Utilities.Certificates;
using Microsoft.Extensions.Configuration;

namespace AI.Enterprise.Configuration
{
    public class SettingsCertificateCryptoProvider : ISettingsCryptoProvider
    {
        public string Decrypt(string encryptedValue, IConfiguration configuration)
        {
            return CertificateCryptoHelper.DecryptString(CertificateHelper.LoadEncryptionCertificate(), encryptedValue);
        }

        public string Encrypt(string value, IConfiguration configuration)
        {
            return CertificateCryptoHelper.EncryptString(CertificateHelper.LoadEncryptionCertificate(), value);
        }

        public string Decrypt(string encryptedValue) => Decrypt(encryptedValue, null);

        public string Encrypt(string value) => Encrypt(value, null);
    }
}
