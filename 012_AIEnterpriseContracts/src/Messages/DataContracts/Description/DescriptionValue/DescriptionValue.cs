using Messages.DataContracts.Description.Abstract;

namespace Messages.DataContracts.Description.DescriptionValue
{
    public class DescriptionValue : DescriptionBaseValue
    {
        public DescriptionValue(string header, string description, string html)
            : base(header, description)
        {
            Html = html;
        }

        public string Html { get; set; }

        public string Markdown { get; set; }
    }
}
