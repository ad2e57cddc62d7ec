/*
 * Shared fields of a PM rule, inherited by the create/update model and the read model. Enum fields
 * serialize as names through StringEnumConverterNoIntValue, and DataFormat and Level are nullable,
 * so either may be absent.
 */
using AI.Domain.Issue;
using Messages.DataContracts.PmTaint;
using Messages.Serialization.JsonConverters;
using Newtonsoft.Json;



namespace AI.Enterprise.Models.Configs.PmRules
{
    public abstract class PmRuleBaseModel
    {
        public string Name { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// The converter applies to each array element, not to the array as a whole.
        /// </summary>
        [JsonProperty(ItemConverterType = typeof(StringEnumConverterNoIntValue))]
        public ProgrammingLanguages[] ProgrammingLanguages { get; set; }

        [JsonConverter(typeof(StringEnumConverterNoIntValue))]
        public DataFormat? DataFormat { get; set; }
        public string FilenameWildcard { get; set; }
        public string Value { get; set; }

        [JsonConverter(typeof(StringEnumConverterNoIntValue))]
        public IssueLevel? Level { get; set; }
        public string ContactInfo { get; set; }
    }
}
