/*
 * Holds the options a user picks for a generated report: the template, the output format, whether
 * filters apply, whether the DFD and glossary sections are included, whether a PDF print version
 * is made, and which suppressed, discarded or suspected vulnerabilities are included.
 */
using System;
using AI.Enterprise.Contracts.Serialization.JsonConverters;
using Messages.DataContracts;
using Newtonsoft.Json;

namespace AI.Enterprise.Contracts.Report
{
    public class UserReportParametersBaseModel
    {
        public bool UseFilters { get; set; }
        public bool IncludeDFD { get; set; }
        public bool IncludeGlossary { get; set; }
        public Guid ReportTemplateId { get; set; }
        /// <summary>
        /// Json.NET writes and reads FormatType as the enum member's name, not its number.
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public ReportFormatType FormatType { get; set; }
        public bool CreatePdfPrintVersion { get; set; }
        public bool IncludeSuppressedVulnerabilities { get; set; }
        public bool IncludeDiscardedVulnerabilities { get; set; }
        public bool IncludeSuspectedVulnerabilities { get; set; }
    }
}
