/*
 * Stores a user's report parameters as an entity: save path, template id, format, and flags for
 * filters, DFD, glossary and a PDF print version. UserId and AccessTokenId are both nullable.
 */
using System;

using AI.Enterprise.Contracts.Entities;

using Messages.DataContracts;

namespace AI.Enterprise.Contracts
{
    public sealed class UserReportParametersEntity : Entity
    {
        public long Id { get; set; }
        public string SaveAsPath { get; set; }
        public bool UseFilters { get; set; }
        public bool IncludeDFD { get; set; }
        public bool IncludeGlossary { get; set; }
        public Guid ReportTemplateId { get; set; }
        public ReportFormatType FormatType { get; set; }
        public bool CreatePdfPrintVersion { get; set; }
        public Guid? UserId { get; set; }
        public Guid? AccessTokenId { get; set; }
    }
}
