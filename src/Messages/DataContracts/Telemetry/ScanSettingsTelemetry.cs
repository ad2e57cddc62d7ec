namespace Messages.DataContracts.Telemetry
{
    /// <summary>
    /// The scan settings of a project as the telemetry service receives them, one part a settings section.
    /// </summary>
    public class ScanSettingsTelemetry
    {
        public CommonSettingsTelemetry CommonSettings { get; set; }

        public BlackBoxSettingsTelemetry BlackBoxSettings { get; set; }

        public DotNetSettingsTelemetry DotNetSettings { get; set; }

        public GoSettingsTelemetry GoSettings { get; set; }

        public JavaScriptSettingsTelemetry JavaScriptSettings { get; set; }

        public JavaSettingsTelemetry JavaSettings { get; set; }

        public PhpSettingsTelemetry PhpSettings { get; set; }

        public PmTaintSettingsTelemetry PmTaintSettings { get; set; }

        public PythonSettingsTelemetry PythonSettings { get; set; }

        public RubySettingsTelemetry RubySettings { get; set; }

        public PygrepSettingsTelemetry PygrepSettings { get; set; }
    }
}
