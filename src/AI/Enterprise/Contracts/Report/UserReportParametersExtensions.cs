/*
 * Maps report options field by field between the two contract models and the domain
 * UserReportParameters, in both directions. Every method returns null for null input. The methods
 * differ only in how they handle SaveAsPath, because the base model has no such field. A new
 * option must be added to all four mappings, or it will be lost silently in one direction.
 */
using AI.Domain.Report;

namespace AI.Enterprise.Contracts.Report
{
    public static class UserReportParametersExtensions
    {
        /// <summary>
        /// The base model carries no path, so the caller supplies it. For example, a model with
        /// UseFilters true and the folder "reports" gives a domain object with SaveAsPath "reports"
        /// and UseFilters true.
        /// </summary>
        public static UserReportParameters ToInnerContract(this UserReportParametersBaseModel model, string reportFolder)
        {
            if (model != null)
            {
                return new UserReportParameters
                {
                    SaveAsPath = reportFolder,
                    UseFilters = model.UseFilters,
                    IncludeDFD = model.IncludeDFD,
                    IncludeGlossary = model.IncludeGlossary,
                    IncludeDiscardedVulnerabilities = model.IncludeDiscardedVulnerabilities,
                    IncludeSuppressedVulnerabilities = model.IncludeSuppressedVulnerabilities,
                    IncludeSuspectedVulnerabilities = model.IncludeSuspectedVulnerabilities,
                    ReportTemplateId = model.ReportTemplateId,
                    FormatType = model.FormatType,
                    CreatePdfPrintVersion = model.CreatePdfPrintVersion
                };
            }
            // Null in, null out, so callers can pass optional parameters without checking first.
            return null;
        }

        /// <summary>
        /// Takes the save path from the model itself; a null SaveAsPath stays null in the result.
        /// </summary>
        public static UserReportParameters ToInnerContract(this UserReportParametersModel model)
        {
            if (model != null)
            {
                return new UserReportParameters
                {
                    SaveAsPath = model.SaveAsPath,
                    UseFilters = model.UseFilters,
                    IncludeDFD = model.IncludeDFD,
                    IncludeGlossary = model.IncludeGlossary,
                    IncludeDiscardedVulnerabilities = model.IncludeDiscardedVulnerabilities,
                    IncludeSuppressedVulnerabilities = model.IncludeSuppressedVulnerabilities,
                    IncludeSuspectedVulnerabilities = model.IncludeSuspectedVulnerabilities,
                    ReportTemplateId = model.ReportTemplateId,
                    FormatType = model.FormatType,
                    CreatePdfPrintVersion = model.CreatePdfPrintVersion
                };
            }
            return null;
        }

        /// <summary>
        /// SaveAsPath is dropped because the base model has no field for it. To convert back, the
        /// folder must be passed again to the first ToInnerContract.
        /// </summary>
        public static UserReportParametersBaseModel ToBaseModel(this UserReportParameters entity)
        {
            if (entity != null)
            {
                return new UserReportParametersBaseModel()
                {
                    UseFilters = entity.UseFilters,
                    IncludeDFD = entity.IncludeDFD,
                    IncludeGlossary = entity.IncludeGlossary,
                    IncludeDiscardedVulnerabilities = entity.IncludeDiscardedVulnerabilities,
                    IncludeSuppressedVulnerabilities = entity.IncludeSuppressedVulnerabilities,
                    IncludeSuspectedVulnerabilities = entity.IncludeSuspectedVulnerabilities,
                    ReportTemplateId = entity.ReportTemplateId,
                    FormatType = entity.FormatType,
                    CreatePdfPrintVersion = entity.CreatePdfPrintVersion
                };
            }
            return null;
        }

        /// <summary>
        /// SaveAsPath is kept, so ToModel followed by the second ToInnerContract gives back the
        /// same field values.
        /// </summary>
        public static UserReportParametersModel ToModel(this UserReportParameters entity)
        {
            if (entity != null)
            {
                return new UserReportParametersModel()
                {
                    UseFilters = entity.UseFilters,
                    IncludeDFD = entity.IncludeDFD,
                    IncludeGlossary = entity.IncludeGlossary,
                    IncludeDiscardedVulnerabilities = entity.IncludeDiscardedVulnerabilities,
                    IncludeSuppressedVulnerabilities = entity.IncludeSuppressedVulnerabilities,
                    IncludeSuspectedVulnerabilities = entity.IncludeSuspectedVulnerabilities,
                    ReportTemplateId = entity.ReportTemplateId,
                    FormatType = entity.FormatType,
                    CreatePdfPrintVersion = entity.CreatePdfPrintVersion,
                    SaveAsPath = entity.SaveAsPath
                };
            }
            return null;
        }
    }
}
