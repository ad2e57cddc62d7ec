/*
 * Adds Html and Markdown at MessagePack keys 2 and 3, after the base's 0 and 1. The constructor
 * sets only Html, so Markdown stays null unless it is assigned later.
 */
using MessagePack;
using Messages.DataContracts.Description.Abstract;

namespace Messages.DataContracts.Description.DescriptionValue
{
    [MessagePackObject(false)]
    public class DescriptionValue : DescriptionBaseValue
    {
        public DescriptionValue(string header, string description, string html)
            : base(header, description)
        {
            Html = html;
        }

        [Key(2)]
        public string Html { get; set; }

        [Key(3)]
        public string Markdown { get; set; }
    }
}
