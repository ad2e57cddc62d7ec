using System;
using System.Collections.Generic;
using AI.Domain.ScanSettings.Enums;
using AI.Enterprise.Models.ProjectWizard;
using Messages.DataContracts.Enums;
using Messages.DataContracts.VFS.Enums;

namespace Messages.DataContracts.ScanSettings.Settings
{
    /// <summary>
    /// Where the sources of a project come from: local files or a version control system, with the
    /// share of each language found in them and who last updated them.
    /// </summary>
    public class SourceSettings
    {
        public string ScanTargetName { get; set; }

        public SourceType SourceType { get; set; }

        /// <summary>
        /// Null unless the sources come from a version control system.
        /// </summary>
        public RepositoryType? SourceControlType { get; set; }

        public SourceControlSettings VcsSettings { get; set; }

        public LocalFilesSettings LocalFilesSettings { get; set; }

        /// <summary>
        /// The share of each language group in the sources.
        /// </summary>
        public IReadOnlyDictionary<LegacyProgrammingLanguageGroup, decimal> LangPercentDistribution { get; set; }

        public DateTime LastDateTimeUpdate { get; set; }

        public UpdaterInfoModel UpdaterInfo { get; set; }
    }
}
