using System.Collections.Generic;

namespace MELDEMEX.Enterprise.IssueTracker.Entities
{
    /// <summary>
    /// The fields a ticket opened for an issue is filled with.
    /// </summary>
    public sealed class TicketTemplate
    {
        public TicketTemplate(FieldSettings[] fields)
        {
            Fields = fields;
        }

        public IReadOnlyCollection<FieldSettings> Fields { get; }
    }
}
