/*
 * Settable API form of issue metadata that IDescriptionConverter fills from an IssueBaseMetadata
 * and reads back. It holds the CWE, OWASP, PCI and NIST ids of IssueMetadata, and the component
 * data in Component.
 */
using AI.Domain.Issue;
using Messages.DataContracts.Description;
using Messages.DataContracts.Enums;

namespace Messages.DataContracts.Description.Abstract
{
    public class IssueMetadataModel
    {
        public string Identity { get; set; }

        public IssueType IssueType { get; set; }

        public IssueLevel Level { get; set; }

        public string CweId { get; set; }

        public string OwaspId { get; set; }

        public string PciId { get; set; }

        public string Nist { get; set; }

        public IssueComponentMetadataModel Component { get; set; }
    }
}
