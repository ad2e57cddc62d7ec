namespace Messages.DataContracts.Description.Abstract
{
    /// <summary>
    /// Localized text of an issue description.
    /// </summary>
    public abstract class DescriptionBaseValue
    {
        protected DescriptionBaseValue(string header, string description)
        {
            Header = header;
            Description = description;
        }

        public string Header { get; set; }

        public string Description { get; set; }
    }
}
