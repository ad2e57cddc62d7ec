using System;
using AI.Domain.ScanSettings.Enums;

namespace Messages.Enterprise
{
    /// <summary>
    /// A project as it is created from a settings file: its languages and the analyses switched on.
    /// </summary>
    public class CreatedProjectDescriptor
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string ProjectUrl { get; set; }
        public LegacyProgrammingLanguageGroup[] ProgrammingLanguages { get; set; }
        public bool PatternMatchingEnabled { get; set; }
        public bool SearchForConfigurationFlawsEnabled { get; set; }
        public bool SearchForVulnerableComponentsEnabled { get; set; }
        public bool SearchForStaticCodeAnalysisEnabled { get; set; }
        public bool SearchWithScaEnabled { get; set; }
    }
}
