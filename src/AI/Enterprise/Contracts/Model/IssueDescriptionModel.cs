/*
 * API models for issue descriptions: a base class holds the issue type, and two variants differ
 * only in the type of their description value, one of them for fingerprint issues.
 */
using Messages.DataContracts.Description.DescriptionValue;
using Messages.DataContracts;
using Messages.DataContracts.Enums;
using ServiceModel.Attributes;

using System.Text.Json;
using System.Text.Json.Serialization;

namespace AI.Enterprise.Contracts.Model
{
    public class IssueDescriptionModelBase
    {
        public IssueType IssueType { get; set; }
    }

    public class IssueDescriptionModel : IssueDescriptionModelBase
    {
        public DescriptionValue DescriptionValue { get; set; }

        /// <summary>
        /// Serialized by System.Text.Json under the name key rather than Identity.
        /// </summary>
        [ServiceModelNullable]
        [JsonPropertyName("key")]
        public string? Identity { get; set; }
    }


    public class FingerprintIssueDescriptionModel : IssueDescriptionModelBase
    {
        public FingerprintDescriptionValue DescriptionValue { get; set; }

        [ServiceModelNullable]
        [JsonPropertyName("key")]
        public string? Identity { get; set; }
    }
}
