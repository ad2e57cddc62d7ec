/*
 * Stores a provider's whole settings object as serialized text in one column of a row keyed by
 * Guid. Static helpers convert between the row and the settings object in each direction.
 */
using AI.Enterprise.Configuration.Helpers;
using AI.Enterprise.Contracts.ServicesSettings.ExternalAuth;

using LinqToDB.Mapping;
using System;

namespace AI.Enterprise.Configuration.Settings
{
    [Table(Name = "AuthProviderSettingsEntity")]
    public sealed class DbAuthProviderSettingsEntity
    {
        [Column, PrimaryKey]
        public Guid Id { get; set; }

        [Column(DataType = LinqToDB.DataType.LongRaw)]
        public string? Data { get; set; }

        /// <summary>
        /// The caller chooses the settings type T that the stored text is read back as.
        /// </summary>
        public static T? FromDbConverter<T>(DbAuthProviderSettingsEntity x)
        {
            return EntitySerializerJson.Deserialize<T>(x.Data!);
        }

        /// <summary>
        /// The caller-supplied Guid becomes the primary key, so each row holds one settings object.
        /// </summary>
        public static DbAuthProviderSettingsEntity ToDbConverter(Guid settingsId, AuthProviderBaseConfigurationSettings x)
        {
            return new DbAuthProviderSettingsEntity()
            {
                Id = settingsId,
                Data = EntitySerializerJson.Serialize(x),
            };
        }
    }
}
