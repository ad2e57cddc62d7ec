/*
 * Domain metadata of a vulnerable-component issue. To the base key, type and level it adds the
 * component name, CVE and CWE ids, and CVSS 2 and 3 data. All are set once by the constructor. It
 * has no OWASP, PCI or NIST ids, which only IssueMetadata carries.
 */
using AI.Domain.Issue;
using Messages.DataContracts.Description.Abstract;
using Messages.DataContracts.Enums;

namespace Messages.DataContracts.Description
{
    public class IssueFingerprintMetadata : IssueBaseMetadata
    {
        public IssueFingerprintMetadata(string key, IssueType issueType, IssueLevel level, string componentName, string cveId, string cweId, CvssData cvss2, CvssData cvss3)
            : base(key, issueType, level)
        {
            ComponentName = componentName;
            CveId = cveId;
            CweId = cweId;
            Cvss2 = cvss2;
            Cvss3 = cvss3;
        }

        public string ComponentName { get; }

        public string CveId { get; }

        public string CweId { get; }

        public CvssData Cvss2 { get; }

        public CvssData Cvss3 { get; }
    }
}
