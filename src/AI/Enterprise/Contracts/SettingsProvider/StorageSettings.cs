/*
 * Holds a single string setting: the path of the sources folder.
 */
namespace AI.Enterprise.Contracts.SettingsProvider
{
    public class StorageSettings
    {
        #region Properties
        public string SourcesFolder { get; set; }
        #endregion  Properties 
    }
}
