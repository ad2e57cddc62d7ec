using System.Collections.Generic;

namespace MELDEMEX.Enterprise.IssueTracker.Entities
{
    /// <summary>
    /// The values a ticket template sets in one field.
    /// </summary>
    public sealed class FieldSettings
    {
        public FieldSettings(FieldName name, string[] values)
        {
            Name = name;
            Values = values;
        }

        public FieldName Name { get; }

        public IReadOnlyCollection<string> Values { get; }
    }
}
