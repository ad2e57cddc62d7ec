using AI.Enterprise.Contracts.Serialization.JsonConverters;
using AI.Enterprise.Security.Settings;
using Messages.DataContracts.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System;
using AuthProviderScheme = AI.Enterprise.Configuration.AuthProviderScheme;

namespace AI.Enterprise.Security.Model
{
    /// <summary>
    /// Data contract for external authentication provider configuration.
    /// </summary>
    [JsonConverter(typeof(AuthProviderBaseModelConverter))]
    public class AuthProviderBaseModel
    {
        /// <summary>
        /// Authentication provider name.
        /// </summary>
        [JsonProperty("name")]
        [JsonConverter(typeof(HtmlEscapeConverter))]
        public string Name { get; set; }

        /// <summary>
        /// Authentication provider schema.
        /// </summary>
        [JsonProperty("scheme")]
        [JsonConverter(typeof(StringEnumConverter))]
        public AuthProviderScheme Scheme { get; set; }

        /// <summary>
        /// Authentication provider settings.
        /// See <see cref="OpenIdSettings"/>, <see cref="Saml2Settings"/>, <see cref="LdapSettings"/>.
        /// </summary>
        [JsonProperty("settings")]
        public AuthProviderSettings Settings { get; set; }

        /// <summary>
        /// Maps external user data to internal AI.SpAS user fields.
        /// Only audit user fields are allowed.
        /// </summary>
        [JsonProperty("userMappings")]
        public UserMappingModel[] UserMappings { get; set; }

        /// <summary>
        /// Maps external user groups to internal AI.SpAS Roles.
        /// Only non-system Roles are allowed.
        /// </summary>
        [JsonProperty("roleMappings")]
        public RoleMappingModel[] RoleMappings { get; set; }

        /// <summary>
        /// Button external authentication.
        /// </summary>
        [JsonProperty("enabled")]
        public bool Enabled { get; set; }
    }

    /// <summary>
    /// Data contract converter for configuration of external authentication provider.
    /// </summary>
    public sealed class AuthProviderBaseModelConverter : JsonConverter
    {
        /// <summary>
        /// Indicates whether it is necessary to override mapping methods.
        /// </summary>
        public override bool CanWrite => false;

        /// <summary>
        /// Determines whether this instance can convert the specified object type.
        /// </summary>
        /// <param name="objectType">Base authentication scheme type.</param>
        /// <returns>
        ///   <c>true</c> if this instance can convert the specified object type; otherwise, <c>false</c>.
        /// </returns>
        public override bool CanConvert(Type objectType)
        {
            // Only the exact base type matches, so the derived view model is not handled by this
            // converter.
            return objectType == typeof(AuthProviderBaseModel);
        }

        /// <summary>
        /// Reads the json.
        /// </summary>
        /// <param name="reader">The JSON reader.</param>
        /// <param name="objectType">JSON serialize type.</param>
        /// <param name="existingValue">Existing value.</param>
        /// <param name="serializer">The JSON serializer.</param>
        /// <returns>Returns an instance of <see cref="AuthProviderSettings"/>.</returns>
        /// <exception cref="JsonException">Couldn't map AuthProviderSettings object</exception>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // A JSON null gives a null model instead of failing.
            if (reader.TokenType == JsonToken.Null)
                return null;

            // Every failure below, including bad enum text or malformed settings, is reported as
            // the same JsonException, and the inner exception is lost.
            try
            {
                JObject authProviderContent = JObject.Load(reader);

                // Property names are matched ignoring case, so "name" and "Name" both work; a
                // missing Enabled reads as false.
                AuthProviderBaseModel authProviderBaseModel = new AuthProviderBaseModel()
                {
                    Name = authProviderContent.GetValue("Name", StringComparison.InvariantCultureIgnoreCase)?.ToObject<string>(),
                    Enabled = authProviderContent.GetValue("Enabled", StringComparison.InvariantCultureIgnoreCase)?.ToObject<bool>() ?? false
                };

                // The nested parts are turned back into text so they can be parsed again with
                // default settings, since the concrete settings type is known only after the
                // scheme is read.
                AuthProviderScheme? authProviderScheme = authProviderContent.GetValue("Scheme", StringComparison.InvariantCultureIgnoreCase)?.ToObject<AuthProviderScheme>();
                string providerSettingsContent          = authProviderContent.GetValue("Settings", StringComparison.InvariantCultureIgnoreCase)?.ToString();
                string userMappingsContent              = authProviderContent.GetValue("UserMappings", StringComparison.InvariantCultureIgnoreCase)?.ToString();
                string roleMappingsContent              = authProviderContent.GetValue("RoleMappings", StringComparison.InvariantCultureIgnoreCase)?.ToString();                
                AuthProviderSettings provider = null;

                // Without a scheme the whole model is dropped and null is returned, even when
                // other fields are present.
                if (!authProviderScheme.HasValue)
                {
                    return null;
                }

                if (!string.IsNullOrEmpty(providerSettingsContent) && authProviderScheme.HasValue)
                {
                    // A scheme with no case here leaves Settings null rather than failing.
                    switch (authProviderScheme.Value)
                    {
                        case AuthProviderScheme.OpenIdConnect:
                            provider = JsonConvert.DeserializeObject<OpenIdSettings>(providerSettingsContent);
                            break;
                        case AuthProviderScheme.Saml2:
                            provider = JsonConvert.DeserializeObject<Saml2Settings>(providerSettingsContent);
                            break;
                        case AuthProviderScheme.Ldap:
                            provider = JsonConvert.DeserializeObject<LdapSettings>(providerSettingsContent);
                            break;
                    }
                }

                // An absent mappings part keeps the array null, not empty.
                if(!string.IsNullOrEmpty(userMappingsContent))
                {
                    authProviderBaseModel.UserMappings = JsonConvert.DeserializeObject<UserMappingModel[]>(userMappingsContent);
                }

                if (!string.IsNullOrEmpty(roleMappingsContent))
                {
                    authProviderBaseModel.RoleMappings = JsonConvert.DeserializeObject<RoleMappingModel[]>(roleMappingsContent);
                }

                // Scheme and Settings are assigned last, after all parsing has succeeded.
                authProviderBaseModel.Scheme = authProviderScheme.Value;
                authProviderBaseModel.Settings = provider;

                return authProviderBaseModel;
            }
            catch
            {
                throw new JsonException("Couldn't map AuthProviderSettings object");
            }
        }

        /// <summary>
        /// Writes the json.
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, Newtonsoft.Json.JsonSerializer serializer)
        {
        }
    }
}
