using System.Collections.Generic;
using Messages.DataContracts.Enums;

namespace Messages.DataContracts.Description.Abstract
{
    /// <summary>
    /// Description of one issue kind in every locale it was written in, keyed by locale id.
    /// </summary>
    public class IssueDescriptionBase
    {
        public string Key { get; set; }

        public IssueType IssueType { get; set; }

        public Dictionary<int, DescriptionBaseValue> Values { get; set; } = new Dictionary<int, DescriptionBaseValue>();

        public DescriptionBaseValue this[int localeId] => Values.TryGetValue(localeId, out var value) ? value : null;
    }
}
