using System.Collections.Generic;
using AI.Enterprise.Contracts.SettingsProvider;

namespace AI.Enterprise.Models.SettingsProvider
{
    /// <summary>
    /// The named settings of one scope, as the settings API hands them out.
    /// </summary>
    public class SettingsScopeModel
    {
        public AuthScopeType Scope { get; set; }

        public IReadOnlyDictionary<string, object> Properties { get; set; }
    }
}
