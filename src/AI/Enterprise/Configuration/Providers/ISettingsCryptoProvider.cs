/*
 * Encrypts and decrypts setting values given as strings.
 */
namespace AI.Enterprise.Configuration.Providers;

public interface ISettingsCryptoProvider
{
    string Decrypt(string encryptedValue);
    string Encrypt(string value);
}
