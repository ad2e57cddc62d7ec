/*
 * Maps scope types to the key names listed as encrypted in them; scopes missing from the map list
 * none. Key case differs: QueueSettings uses "Username".
 */
using System.Collections.Generic;

namespace AI.Enterprise.Configuration.Containers;

public static class EncryptedParametersContainer
{
    public static readonly Dictionary<ScopeType, string[]> EncryptedSettings = new Dictionary<ScopeType, string[]>
    {
        { ScopeType.DatabaseSettings, new[] { "UserName", "Password" } },
        { ScopeType.JwtSettings, new[] { "Key" } },
        { ScopeType.QueueSettings, new[] { "Username", "Password" } },
        {
            ScopeType.CasgateSettings,
            new[] { "UserName", "Password", "AppClientId", "AppClientSecret" }
        },
    };
}
