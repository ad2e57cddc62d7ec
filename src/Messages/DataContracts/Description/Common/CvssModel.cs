/*
 * API form of one CVSS rating: its base vector, its base score as text and its severity.
 */
using AI.Domain.Issue;

namespace Messages.DataContracts.Description.Common
{
    public class CvssModel
    {
        public string BaseVector { get; set; }

        public string BaseScore { get; set; }

        public IssueLevel Severity { get; set; }
    }
}
