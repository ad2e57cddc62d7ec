using System;
using System.Collections.Generic;
using Messages.DataContracts.PmTaint;
using Messages.DataContracts.SourcesSettings.Enums;

namespace Messages.DataContracts.SourcesSettings
{
    /// <summary>
    /// The stored sources of a project: what was scanned, the languages found in it and who changed
    /// it last.
    /// </summary>
    public class SourcesSettings
    {
        public string ScanTargetName { get; set; }

        public string ScanTarget { get; set; }

        public LocalSourceType LocalSourceType { get; set; }

        public string VcsBranch { get; set; }

        public IReadOnlyDictionary<ProgrammingLanguages, decimal> LangPercentDistribution { get; set; }

        public DateTime ChangingDate { get; set; }

        public UpdaterInfo Updater { get; set; }
    }
}
