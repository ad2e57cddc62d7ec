/*
 * Report output options: whether filters apply, whether DFD, glossary and comments are included,
 * and the template id. Missing bool keys stay false, and a missing reportTemplateId becomes
 * Guid.Empty.
 */
using Newtonsoft.Json;

using System;

namespace AI.Enterprise.Models.PreviousVersion.Report
{
    public class UserReportParametersModel
    {
        [JsonProperty("useFilters")]
        public bool UseFilters { get; set; }

        [JsonProperty("includeDFD")]
        public bool IncludeDFD { get; set; }

        [JsonProperty("includeGlossary")]
        public bool IncludeGlossary { get; set; }

        [JsonProperty("includeComments")]
        public bool IncludeComments { get; set; }

        [JsonProperty("reportTemplateId")]
        public Guid ReportTemplateId { get; set; }
    }
}
