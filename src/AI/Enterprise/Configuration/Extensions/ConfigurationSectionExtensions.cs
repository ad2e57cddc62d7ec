/*
 * Turns configuration sections into a Postgres connection string and typed settings objects, with
 * credential fields replaced by decrypted values. Each getter parses or binds the section first,
 * then sends each secret key through GetDecryptedSettingValue. That helper uses the shared
 * certificate provider when the caller passes none, and it throws when the key is missing or
 * empty.
 */
using AI.Domain.SettingsProvider;
using AI.Enterprise.Configuration.Providers;
using AI.Enterprise.Contracts.ServicesSettings.Auth;
using Microsoft.Extensions.Configuration;
using Npgsql;
using System;
using Utilities.Common.Extensions;

namespace AI.Enterprise.Configuration.Extensions;

public static class ConfigurationSectionExtensions
{
    /// <summary>
    /// Created once for the type and used whenever a caller passes a null provider.
    /// </summary>
    private static readonly ISettingsCryptoProvider _cryptoProvider = new SettingsCertificateCryptoProvider();

    public static string GetDatabaseConnectionString(this IConfigurationSection section, ISettingsCryptoProvider cryptoProvider = null)
    {
        var connectionString = section["ConnectionString"];
        if (string.IsNullOrEmpty(connectionString))
            throw new NullReferenceException("Database connection string element not set");

        // The stored connection string is parsed, and its user name, plus its password when one is
        // configured, are overwritten with decrypted values.
        NpgsqlConnectionStringBuilder stringBuilder = new(connectionString);
        var userName = section.GetDecryptedSettingValue("UserName", cryptoProvider);
        // Password is optional: an empty value skips decryption, which would throw, and the
        // assignment below is skipped, so any password already in the base connection string is
        // kept.
        var password = !section["Password"].IsNullOrEmpty() ? section.GetDecryptedSettingValue("Password", cryptoProvider) : string.Empty;
        stringBuilder.Username = userName;
        if (!password.IsNullOrEmpty())
            stringBuilder.Password = password;
        return stringBuilder.ToString();
    }

    public static MessageQueueSettings GetQueueSettings(this IConfigurationSection section, ISettingsCryptoProvider cryptoProvider = null)
    {
        // Binding also copies the encrypted fields as raw text; the lines below overwrite them
        // with plain values.
        var settings = section.Get<MessageQueueSettings>();
        settings.UserName = section.GetDecryptedSettingValue("UserName", cryptoProvider);
        settings.Password = section.GetDecryptedSettingValue("Password", cryptoProvider);
        return settings;
    }

    public static JwtSettings GetJwtSettings(this IConfigurationSection section, ISettingsCryptoProvider cryptoProvider = null)
    {
        var settings = section.Get<JwtSettings>();
        settings.Key = section.GetDecryptedSettingValue("Key", cryptoProvider);
        return settings;
    }

    public static CasgateSettings GetCasgateApplicationSettings(this IConfigurationSection section, ISettingsCryptoProvider cryptoProvider = null)
    {
        var settings = section.Get<CasgateSettings>();
        settings.UserName = section.GetDecryptedSettingValue("UserName", cryptoProvider);
        settings.Password = section.GetDecryptedSettingValue("Password", cryptoProvider);
        settings.AppClientId = section.GetDecryptedSettingValue("AppClientId", cryptoProvider);
        settings.AppClientSecret = section.GetDecryptedSettingValue("AppClientSecret", cryptoProvider);
        return settings;
    }

    public static CasgateSettings GetCasgateBuiltInApplicationSettings(this IConfigurationSection section, ISettingsCryptoProvider cryptoProvider = null)
    {
        var settings = section.Get<CasgateSettings>();
        settings.UserName = section.GetDecryptedSettingValue("UserName", cryptoProvider);
        settings.Password = section.GetDecryptedSettingValue("Password", cryptoProvider);
        // Same as GetCasgateApplicationSettings, except that the client id and secret come from
        // the BuiltInClientId and BuiltInClientSecret keys but fill the same AppClientId and
        // AppClientSecret properties.
        settings.AppClientId = section.GetDecryptedSettingValue("BuiltInClientId", cryptoProvider);
        settings.AppClientSecret = section.GetDecryptedSettingValue("BuiltInClientSecret", cryptoProvider);
        return settings;
    }

    /// <summary>
    /// Reads one key and returns its decrypted value. Every secret used above passes through here,
    /// so an absent key surfaces as NullReferenceException naming the key.
    /// </summary>
    private static string GetDecryptedSettingValue(this IConfigurationSection configSection, string settingName, ISettingsCryptoProvider cryptoProvider = null)
    {
        if (cryptoProvider == null)
            cryptoProvider = _cryptoProvider;

        var encryptedValue = configSection[settingName];

        if (string.IsNullOrEmpty(encryptedValue))
            throw new NullReferenceException($"{settingName} is empty");

        return cryptoProvider.Decrypt(encryptedValue);
    }

}
