using System.Collections.Generic;

namespace AI.Enterprise.Models.Issue;

/// <summary>
/// A vulnerable component: name, version and the fingerprints that found it.
/// </summary>
public class VulnerableComponentModel
{
    public string Name { get; set; }

    public string Version { get; set; }

    public IReadOnlyCollection<string> FingerprintIds { get; set; }
}
