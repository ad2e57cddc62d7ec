/*
 * API form of a component issue's metadata: the component name, its CVE id, and CVSS version 2 and
 * 3 ratings.
 */
using Messages.DataContracts.Description.Common;

namespace Messages.DataContracts.Description
{
    public class IssueComponentMetadataModel
    {
        public string ComponentName { get; set; }

        public string CveId { get; set; }

        public CvssModel Cvss2 { get; set; }

        public CvssModel Cvss3 { get; set; }
    }
}
