namespace MELDEMEX.Enterprise.IssueTracker.Entities
{
    /// <summary>
    /// The name of a ticket field, as the issue tracker names it.
    /// </summary>
    public sealed class FieldName
    {
        private readonly string _name;

        public FieldName(string name)
        {
            _name = name;
        }

        public override string ToString() => _name;
    }
}
