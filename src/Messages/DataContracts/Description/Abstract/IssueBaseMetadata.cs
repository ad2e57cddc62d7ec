/*
 * Base of an issue's domain metadata: its key, issue type and level. All three are set once by the
 * constructor and are read-only afterwards, and subclasses add each kind's own fields.
 */
using AI.Domain.Issue;
using Messages.DataContracts.Enums;

namespace Messages.DataContracts.Description.Abstract
{
    public abstract class IssueBaseMetadata
    {
        protected IssueBaseMetadata(string key, IssueType issueType, IssueLevel level)
        {
            Key = key;
            IssueType = issueType;
            Level = level;
        }

        public string Key { get; }

        public IssueType IssueType { get; }

        public IssueLevel Level { get; }
    }
}
