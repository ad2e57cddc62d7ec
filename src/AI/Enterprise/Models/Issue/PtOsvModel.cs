using System.Collections.Generic;
using Messages.DataContracts.Description.Common;

namespace AI.Enterprise.Models.Issue;

/// <summary>
/// A security advisory of a component: summary, description (Markdown), sources and CVSS ratings.
/// </summary>
public class PtOsvModel
{
    public string Summary { get; set; }

    public string DescriptionMarkdown { get; set; }

    public IReadOnlyCollection<string> Sources { get; set; }

    public IReadOnlyCollection<CvssModel> CvssItems { get; set; }
}
