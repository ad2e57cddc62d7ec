/*
 * Domain metadata of an issue that carries CWE, OWASP, PCI and NIST ids besides the base key, type
 * and level. All are set once by the constructor. The same four ids are settable properties of
 * IssueMetadataModel.
 */
using AI.Domain.Issue;
using Messages.DataContracts.Description.Abstract;
using Messages.DataContracts.Enums;

namespace Messages.DataContracts.Description
{
    public class IssueMetadata : IssueBaseMetadata
    {
        public IssueMetadata(string key, IssueType issueType, IssueLevel level, string cweId, string owaspId, string pciId, string nist)
            : base(key, issueType, level)
        {
            CweId = cweId;
            OwaspId = owaspId;
            PciId = pciId;
            Nist = nist;
        }

        public string CweId { get; }

        public string OwaspId { get; }

        public string PciId { get; }

        public string Nist { get; }
    }
}
