/*
 * Extends the shared issue description base with a header and plain, HTML and Markdown text, each
 * given a JSON name and a MessagePack key.
 */
using Messages.DataContracts.Description.Abstract;
using Messages.DataContracts.Description.DescriptionValue;
using Newtonsoft.Json;
using MessagePack;

namespace AI.Enterprise.Models.IssueDescription
{
    /// <summary>
    /// Description of an issue that has plain, HTML and Markdown text.
    /// </summary>
    [MessagePackObject(false)]
    public sealed class IssueDescriptionModel : IssueDescriptionModelBase
    {
        /// <summary>
        /// With MessagePackObject(false), MessagePack stores members by these integer keys, so
        /// renumbering one changes the binary layout.
        /// </summary>
        [JsonProperty("header")]
        [Key(2)]
        public string Header { get; set; }

        [JsonProperty("descriptionText")]
        [Key(3)]
        public string DescriptionText { get; set; }

        [JsonProperty("descriptionHtml")]
        [Key(4)]
        public string DescriptionHtml { get; set; }

        [JsonProperty("descriptionMarkdown")]
        [Key(5)]
        public string DescriptionMarkdown { get; set; }

        /// <summary>
        /// Only a DescriptionValue passes this check; any other DescriptionBaseValue returns false.
        /// </summary>
        protected override bool CanSet(DescriptionBaseValue value) => value is DescriptionValue;
    }
}
