/*
 * Holds the rule fields shared by the create/update and stored rule models; Json.NET writes their
 * enum values as names through StringEnumConverterNoIntValue.
 */
using AI.Domain.Issue;
using Messages;
using Messages.DataContracts.PmTaint;
using Messages.Serialization.JsonConverters;
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Configs
{
    public abstract class PmRuleBaseModel
    {
        #region Public properties

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// ItemConverterType applies the converter to each array element rather than to the array
        /// itself.
        /// </summary>
        [JsonProperty(ItemConverterType = typeof(StringEnumConverterNoIntValue))]
        public ProgrammingLanguages[] ProgrammingLanguages { get; set; }

        /// <summary>
        /// Nullable, so an absent format stays null instead of taking the enum's zero value.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverterNoIntValue))]
        public DataFormat? DataFormat { get; set; }

        public string FilenameWildcard { get; set; }

        public string Value { get; set; }

        [JsonConverter(typeof(StringEnumConverterNoIntValue))]
        public IssueLevel? Level { get; set; }

        #endregion
    }
}
