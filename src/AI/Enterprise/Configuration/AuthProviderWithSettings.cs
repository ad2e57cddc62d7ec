/*
 * One configured authentication provider with its id, name, enabled flag, scheme and
 * scheme-specific settings; JSON writes Scheme as its enum name.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace AI.Enterprise.Configuration
{
    public class AuthProviderWithSettings
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public AuthProviderScheme Scheme { get; set; }
        public AuthProviderSettings Settings { get; set; }
        public bool Enabled { get; set; }
    }
}
