/*
 * Immutable description of an extra configuration file: its path and whether it may be missing or
 * reloads on change, both false by default.
 */
namespace AI.Enterprise.Hosting.Settings
{
    public class CustomConfigurationFile
    {
        public CustomConfigurationFile(
            string path,
            bool isOptional = false,
            bool reloadOnChange = false)
        {
            Path = path;
            IsOptional = isOptional;
            ReloadOnChange = reloadOnChange;
        }

        public string Path { get; }

        public bool IsOptional { get; }

        public bool ReloadOnChange { get; }
    }
}
