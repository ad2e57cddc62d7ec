using System.Collections.Generic;

namespace MELDEMEX.Enterprise.Contracts.Model.IssueTracker
{
    /// <summary>
    /// A ticket template as the API carries it: the values of each field by field name.
    /// </summary>
    public class TicketTemplateModel
    {
        public IReadOnlyDictionary<string, IReadOnlyCollection<string>> Fields { get; set; }
    }
}
