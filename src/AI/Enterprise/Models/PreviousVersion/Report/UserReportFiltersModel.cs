/*
 * Report filter set whose short JSON keys map to descriptive property names. Every switch is a
 * nullable bool, so each can be true, false, or null when its key is absent, and the model itself
 * enforces no relation between them.
 */
using Newtonsoft.Json;

using System.Collections.Generic;

namespace AI.Enterprise.Models.PreviousVersion.Report
{
    public class UserReportFiltersModel
    {
        /// <summary>
        /// Null when the types key is missing, which the receiver can tell apart from an empty
        /// list.
        /// </summary>
        [JsonProperty("types")]
        public IReadOnlyCollection<string> ByVulnerabilityTypes { get; set; }

        /// <summary>
        /// Four severity keys, levelHigh through levelPotential, each set independently.
        /// </summary>
        [JsonProperty("levelHigh")]
        public bool? WithHighLevel { get; set; }

        [JsonProperty("levelMedium")]
        public bool? WithMediumLevel { get; set; }

        [JsonProperty("levelLow")]
        public bool? WithLowLevel { get; set; }

        [JsonProperty("levelPotential")]
        public bool? WithPotentialLevel { get; set; }

        /// <summary>
        /// Status keys; statusConfirmed and statusConfirmedAuto are separate, so auto-confirmed
        /// findings get their own switch.
        /// </summary>
        [JsonProperty("statusUndefined")]
        public bool? WithUndefinedStatus { get; set; }

        [JsonProperty("statusConfirmed")]
        public bool? WithConfirmedStatus { get; set; }

        [JsonProperty("statusConfirmedAuto")]
        public bool? WithConfirmedAutoStatus { get; set; }

        [JsonProperty("statusRejected")]
        public bool? WithRejectedStatus { get; set; }

        /// <summary>
        /// Four keys for how a finding was found: by entry point, public methods, root function or
        /// other.
        /// </summary>
        [JsonProperty("modeEntryPoint")]
        public bool? WithFoundFromEntryPoint { get; set; }

        [JsonProperty("modePublicMethods")]
        public bool? WithFoundFromPublicMethods { get; set; }

        [JsonProperty("modeRootFunction")]
        public bool? WithFoundFromRootFunction { get; set; }

        [JsonProperty("modeOthers")]
        public bool? WithFoundFromOther { get; set; }

        [JsonProperty("foundThisScan")]
        public bool? WithFoundInCurrentScan { get; set; }

        [JsonProperty("foundPrevScan")]
        public bool? WithFoundInPreviousScan { get; set; }

        /// <summary>
        /// conditional and nonConditional are two keys, not one three-state value, so both may be
        /// true together; the same holds for suppressed and nonSuppressed.
        /// </summary>
        [JsonProperty("conditional")]
        public bool? WithConditions { get; set; }

        [JsonProperty("nonConditional")]
        public bool? WithoutConditions { get; set; }

        [JsonProperty("suppressed")]
        public bool? WithSuppressed { get; set; }

        [JsonProperty("nonSuppressed")]
        public bool? WithNonSuppressed { get; set; }

        [JsonProperty("suspected")]
        public bool? WithSuspected { get; set; }

        [JsonProperty("secondLevel")]
        public bool? WithSecondOrdered { get; set; }

        [JsonProperty("noPlaceToFix")]
        public bool? WithoutPlaceToFix { get; set; }

        [JsonProperty("onlyFavorite")]
        public bool? WithOnlyFavorite { get; set; }

        [JsonProperty("moduleWhiteBox")]
        public bool? WithFoundByWhiteBoxModules { get; set; }

        [JsonProperty("moduleBlackBox")]
        public bool? WithFoundByBlackBoxModules { get; set; }

        /// <summary>
        /// Max count of vulnerabilities in report.
        /// </summary>
        [JsonProperty("limit")]
        public int? Limit { get; set; }
    }
}
