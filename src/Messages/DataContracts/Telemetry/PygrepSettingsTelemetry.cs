namespace Messages.DataContracts.Telemetry
{
    /// <summary>
    /// Pygrep has no switches, only a rules folder and parameters, which telemetry leaves out: the
    /// object tells that pygrep is configured.
    /// </summary>
    public class PygrepSettingsTelemetry
    {
    }
}
