/*
 * Extends the static issue shape with component name and version, licences, advisories, the app
 * type, a relative file path, fingerprint ids and linked tickets; IssueSca derives from it.
 */
using System;
using System.Collections.Generic;
using Messages.DataContracts.Enums;
using Messages.DataContracts.Issue.Rvp;

namespace Messages.DataContracts.Issue.Sca
{
    /// <summary>
    /// A vulnerable component found by its fingerprints in the dependencies.
    /// </summary>
    public class IssueFingerprintSca : IssueStaticBase
    {
        public string ComponentName { get; set; }

        public string ComponentVersion { get; set; }

        public IReadOnlyCollection<string> Licenses { get; set; }

        public IReadOnlyCollection<PtOsvData> PtOsvs { get; set; }

        public ScanAppType ScanAppType { get; set; }

        public string RelativeFilePath { get; set; }

        public RvpPvo RvpPvo { get; set; }

        public IReadOnlyCollection<string> FingerprintIds { get; set; }

        public string GroupId { get; set; }

        /// <summary>
        /// Both scan-result ids are nullable Guids, so either may be absent.
        /// </summary>
        public Guid? IsNewInScanResultId { get; set; }

        public Guid? IsOldInScanResultId { get; set; }

        public IReadOnlyCollection<string> LinkedTickets { get; set; }

        public bool ConvertPathForHash { get; set; }

        public bool SanitizePathInString { get; set; }

        /// <summary>
        /// These two flags share their names with the pair GlobalScanSettings declares; each
        /// defaults to false here.
        /// </summary>
        public bool IgnoreLineNumbersOnDiff { get; set; }

        public bool IgnoreAdditionalConditionOnDiff { get; set; }
    }
}
