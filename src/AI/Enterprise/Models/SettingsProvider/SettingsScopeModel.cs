using System.Collections.Generic;
using AI.Enterprise.Contracts.SettingsProvider;

namespace AI.Enterprise.Models.SettingsProvider
{
    /// <summary>
    /// API form of <see cref="SettingsScope"/>: the scope and its named settings.
    /// </summary>
    public class SettingsScopeModel
    {
        public AuthScopeType Scope { get; set; }

        public IReadOnlyDictionary<string, object> Properties { get; set; }
    }
}
