/*
 * One object per project with a settings section for each language or engine, plus the settings
 * every language shares. ScanSettingsDefaults.SetDefaults fills any section that is null, and
 * CommonSettings.SourceSettings too, so callers that run it first can read those sections without
 * a null check.
 */
using System;
using Messages.DataContracts.ScanSettings.Settings;

namespace Messages.DataContracts.ScanSettings
{
    /// <summary>
    /// The scan settings of a project as the scan engine takes them.
    /// </summary>
    public class ScanSettings
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public CommonSettings CommonSettings { get; set; }
        public PmTaintSettings PmTaintSettings { get; set; }
        public DotNetSettings DotNetSettings { get; set; }
        public JsaDotNetSettings JsaDotNetSettings { get; set; }
        public JavaSettings JavaSettings { get; set; }
        public JavaScriptSettings JavaScriptSettings { get; set; }
        public GoSettings GoSettings { get; set; }
        public PhpSettings PhpSettings { get; set; }
        public PythonSettings PythonSettings { get; set; }
        public RubySettings RubySettings { get; set; }
        public PygrepSettings PygrepSettings { get; set; }
        public ScaSettings ScaSettings { get; set; }
        /// <summary>
        /// SetDefaults leaves this section as it is, so it may still be null after defaults are
        /// applied.
        /// </summary>
        public BlackBoxSettings BlackBoxSettings { get; set; }
    }
}
