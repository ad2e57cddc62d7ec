/*
 * Immutable description of an extra configuration file: its path, and whether it is optional and
 * reloaded on change, both false by default.
 */
namespace AI.Enterprise.Configuration.ConfigurationContracts;

public class CustomConfigurationFile
{
    public CustomConfigurationFile(string path, bool isOptional = false, bool reloadOnChange = false)
    {
        Path = path;
        IsOptional = isOptional;
        ReloadOnChange = reloadOnChange;
    }

    public string Path { get; }

    public bool IsOptional { get; }

    public bool ReloadOnChange { get; }
}
