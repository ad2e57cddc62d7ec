namespace AI.Enterprise.Contracts.SettingsProvider
{
    /// <summary>
    /// Scope of a settings set; SettingsScope stores it as one byte.
    /// </summary>
    public enum AuthScopeType : byte
    {
        Common
    }
}
