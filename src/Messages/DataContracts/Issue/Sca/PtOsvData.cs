using System.Collections.Generic;

namespace Messages.DataContracts.Issue.Sca
{
    /// <summary>
    /// A security advisory of a component in the OSV form: summary, details (Markdown), reference
    /// links, aliases and CVSS ratings.
    /// </summary>
    public class PtOsvData
    {
        public string Summary { get; set; }

        public string Details { get; set; }

        public IReadOnlyCollection<string> References { get; set; }

        public IReadOnlyCollection<string> Aliases { get; set; }

        public IReadOnlyCollection<ScaCvssData> Cvss { get; set; }
    }
}
