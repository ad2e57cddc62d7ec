using Messages.AI2;
using Messages.DataContracts.Enums;
using Messages.DataContracts.PmTaint;

namespace Messages.DataContracts.ScanSettings.Settings
{
    /// <summary>
    /// Settings that every language shares.
    /// </summary>
    public class CommonSettings
    {
        public ProgrammingLanguage ProgrammingLanguage { get; set; }

        public string Site { get; set; }

        public ScanAppType ScanAppType { get; set; }

        public ProgrammingLanguages ProgrammingLanguages { get; set; }

        public string JsaScriptingFolder { get; set; }

        public bool UseSastRules { get; set; }

        public bool UseSecurityPolicies { get; set; }

        public bool SkipGitIgnoreFiles { get; set; }

        public bool RunAutocheckAfterScan { get; set; }

        public bool SendEmailWithReportsAfterScan { get; set; }

        public ReportMailSenderParameters ReportMailSenderParameters { get; set; }
    }
}
