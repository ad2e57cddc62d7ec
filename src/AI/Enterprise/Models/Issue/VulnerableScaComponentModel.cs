using System;
using System.Collections.Generic;
using Messages.DataContracts.Enums;
using Messages.DataContracts.Issue.Rvp;

namespace AI.Enterprise.Models.Issue;

/// <summary>
/// A vulnerable component of the dependencies, with its licences, advisories, the file it is
/// declared in, the scans it appeared and went in, and, when the code reaches it, the place and
/// the chunks of the path.
/// </summary>
public class VulnerableScaComponentModel
{
    public string Name { get; set; }

    public string Version { get; set; }

    public IReadOnlyCollection<string> Licenses { get; set; }

    public IReadOnlyCollection<PtOsvModel> Cvss { get; set; }

    public ScanAppType ScanAppType { get; set; }

    public string RelativeFilePath { get; set; }

    public RvpPvo RvpPvo { get; set; }

    public IReadOnlyCollection<string> FingerprintIds { get; set; }

    public string GroupId { get; set; }

    public Guid? IsNewInScanResultId { get; set; }

    public Guid? IsOldInScanResultId { get; set; }

    public IReadOnlyCollection<string> LinkedTickets { get; set; }

    public bool ConvertPathForHash { get; set; }

    public bool SanitizePathInString { get; set; }

    public bool IgnoreLineNumbersOnDiff { get; set; }

    public bool IgnoreAdditionalConditionOnDiff { get; set; }

    public CodeChunkModel Place { get; set; }

    public IReadOnlyCollection<CodeChunkModel> Chunks { get; set; }
}
