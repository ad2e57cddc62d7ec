/*
 * Adds a recommendation at MessagePack key 4, after keys 0 to 3 of its bases. Unlike
 * DescriptionValue, its constructor also fills Markdown, through the inherited setter, so every
 * field is set at construction.
 */
using MessagePack;

namespace Messages.DataContracts.Description.DescriptionValue
{
    /// <summary>
    /// Description of a vulnerable component.
    /// </summary>
    [MessagePackObject(false)]
    public class FingerprintDescriptionValue : DescriptionValue
    {
        public FingerprintDescriptionValue(string header, string description, string html, string markdown, string recommendation)
            : base(header, description, html)
        {
            Markdown = markdown;
            Recommendation = recommendation;
        }

        [Key(4)]
        public string Recommendation { get; set; }
    }
}
