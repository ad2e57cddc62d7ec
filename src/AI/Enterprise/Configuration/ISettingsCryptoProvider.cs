/*
 * Extends the Providers crypto contract with Encrypt and Decrypt methods, each taking the
 * IConfiguration to work against.
 */
using Microsoft.Extensions.Configuration;

namespace AI.Enterprise.Configuration
{
    public interface ISettingsCryptoProvider : Providers.ISettingsCryptoProvider
    {
        string Decrypt(string encryptedValue, IConfiguration configuration);
        string Encrypt(string value, IConfiguration configuration);
    }
}
