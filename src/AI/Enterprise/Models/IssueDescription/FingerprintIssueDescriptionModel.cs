/*
 * Narrows the base description model to fingerprint values: the base setter calls CanSet, which
 * accepts only FingerprintDescriptionValue or null, so the cast in the typed getter cannot fail.
 */
using Messages.DataContracts.Description.Abstract;
using Messages.DataContracts.Description.DescriptionValue;
using Newtonsoft.Json;
using MessagePack;

namespace AI.Enterprise.Models.IssueDescription
{
    [MessagePackObject(false)]
    public sealed class FingerprintIssueDescriptionModel : IssueDescriptionModelBase
    {
        /// <summary>
        /// Hides the base property, which is ignored by both serializers, so the value is
        /// serialized here under JSON name descriptionValue and MessagePack key 2.
        /// </summary>
        [JsonProperty("descriptionValue")]
        [Key(2)]
        public new FingerprintDescriptionValue DescriptionValue { get => (FingerprintDescriptionValue)base.DescriptionValue; set => base.DescriptionValue = value; }

        protected override bool CanSet(DescriptionBaseValue value) => value is FingerprintDescriptionValue;
    }
}
