/*
 * Describes one configured external auth provider: its identity, scheme, provider-specific
 * settings and an enabled flag.
 */
using AI.Enterprise.Configuration;
using AI.Domain.ExternalAuth.Enums;
using System;
using System.Text.Json.Serialization;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Contracts.ServicesSettings.ExternalAuth
{
    public class AuthProviderConfigurationSettings
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// With Newtonsoft.Json, Scheme is written and read as its enum name rather than a number.
        /// </summary>
        [Newtonsoft.Json.JsonConverter(typeof(StringEnumConverter))]
        public AuthProviderScheme Scheme { get; set; }

        /// <summary>
        /// Holds a derived instance, for example Saml2ConfigurationSettings, typed as the empty
        /// base.
        /// </summary>
        public AuthProviderBaseConfigurationSettings Settings { get; set; }

        // disabled by default
        public bool Enabled { get; set; }
    }
}
