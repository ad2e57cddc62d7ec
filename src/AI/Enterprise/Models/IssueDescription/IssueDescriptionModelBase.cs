/*
 * Defines the shared shape of issue description models: an identity, an issue type and a
 * description value whose concrete type each subclass restricts through CanSet. Custom MessagePack
 * and JSON converters are named on the class. The value itself is excluded from serialization here
 * and is left to subclasses to expose.
 */
using AI.Enterprise.Models.Serialization.JsonConverters;
using AI.Enterprise.Models.Serialization.MessagePackFormatters;
using Messages.DataContracts.Description.Abstract;
using Messages.DataContracts.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using MessagePack;

namespace AI.Enterprise.Models.IssueDescription
{
    [MessagePackObject(false)]
    [MessagePackFormatter(typeof(IssueDescriptionModelBaseFormatter))]
    [JsonConverter(typeof(IssueDescriptionModelBaseConverter))]
    public abstract class IssueDescriptionModelBase
    {
        private DescriptionBaseValue _descriptionValue;

        [JsonProperty("identity")]
        [Key(0)]
        public string Identity { get; set; }

        /// <summary>
        /// Written as the enum member name in JSON rather than as its number.
        /// </summary>
        [JsonProperty("issueType")]
        [JsonConverter(typeof(StringEnumConverter))]
        [Key(1)]
        public IssueType IssueType { get; set; }

        /// <summary>
        /// Assigning a value the subclass rejects throws InvalidOperationException and leaves the
        /// old value in place, while null always passes and clears it.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public DescriptionBaseValue DescriptionValue { get => _descriptionValue; set
            {
                if (value != null && !CanSet(value))
                    throw new System.InvalidOperationException($"Can't set \"{value.GetType().Name}\" description value for \"{GetType().Name}\" description model");

                _descriptionValue = value;
            } }

        protected abstract bool CanSet(DescriptionBaseValue value);
    }
}
