/*
 * SCA parameters; SetDefaults creates it with BuildDependenciesGraph off.
 */
namespace Messages.DataContracts.ScanSettings.Settings
{
    public class ScaSettings
    {
        public string CustomParameters { get; set; }
        public bool BuildDependenciesGraph { get; set; }
    }
}
