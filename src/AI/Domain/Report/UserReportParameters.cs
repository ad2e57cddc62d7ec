/*
 * Per-user report generation options serialized by MessagePack under string keys; as a record,
 * instances compare by value across all properties, and GetDefault supplies a starting set for a
 * report folder.
 */
using MessagePack;
using Messages.DataContracts;

namespace AI.Domain.Report
{
    [MessagePackObject(false)]
    public record UserReportParameters
    {
        [Key("id")]
        public long Id { get; set; }

        [Key("useFilters")]
        public bool UseFilters { get; set; }
        [Key("saveAsPath")]
        public string SaveAsPath { get; set; }
        [Key("includeDFD")]
        public bool IncludeDFD { get; set; }
        [Key("includeGlossary")]
        public bool IncludeGlossary { get; set; }
        [Key("includeComments")]
        public bool IncludeComments { get; set; }
        [Key("reportTemplateId")]
        public Guid ReportTemplateId { get; set; }
        /// <summary>
        /// Both owners are nullable, so a parameter set may name a user, a token or neither.
        /// </summary>
        [Key("userId")]
        public Guid? UserId { get; set; }
        
        [Key("accessTokenId")]
        public Guid? AccessTokenId { get; set; }

        [Key("formatType")]
        public ReportFormatType FormatType { get; set; }
        [Key("createPdfPrintVersion")]
        public bool CreatePdfPrintVersion { get; set; }
        [Key("includeSuppressedVulnerabilities")]
        public bool IncludeSuppressedVulnerabilities { get; set; }
        [Key("includeDiscardedVulnerabilities")]
        public bool IncludeDiscardedVulnerabilities { get; set; }
        [Key("includeSuspectedVulnerabilities")]
        public bool IncludeSuspectedVulnerabilities { get; set; }

        /// <summary>
        /// Throws for a null, empty or whitespace folder, e.g. "  "; turns on glossary, DFD and
        /// comments, while Id is 0, UserId null and the filter, PDF and vulnerability flags false.
        /// Guid.Empty matches no template built by ReportTemplate's constructors.
        /// </summary>
        public static UserReportParameters GetDefault(string reportFolder)
        {
            if (string.IsNullOrWhiteSpace(reportFolder)) throw new ArgumentNullException(nameof(reportFolder));
            return new UserReportParameters
            {
                SaveAsPath = reportFolder,
                IncludeGlossary = true,
                IncludeDFD = true,
                IncludeComments = true,
                ReportTemplateId = Guid.Empty
            };
        }
    }
}
