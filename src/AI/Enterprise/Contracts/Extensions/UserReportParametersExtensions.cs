/*
 * Maps report parameters between the domain model and the storage entity in both directions,
 * including the Id. The entity direction also records who started the report by putting the
 * initiator's Id in either the access-token column or the user column. Both mappings return null
 * for null input.
 */
namespace AI.Enterprise.Contracts.Extensions
{
    using AI.Domain.Report;
    using Model.Initiator;

    public static class UserReportParametersExtensions
    {
        public static UserReportParameters ToModel(this UserReportParametersEntity entity) =>
            entity == null ? null : new UserReportParameters
            {
                SaveAsPath = entity.SaveAsPath,
                Id = entity.Id,
                UseFilters = entity.UseFilters,
                IncludeDFD = entity.IncludeDFD,
                IncludeGlossary = entity.IncludeGlossary,
                ReportTemplateId = entity.ReportTemplateId,
                FormatType = entity.FormatType,
                CreatePdfPrintVersion = entity.CreatePdfPrintVersion
            };

        public static UserReportParametersEntity ToEntity(this UserReportParameters parameters, InitiatorModel initiator)
        {
            if (parameters is null)
            {
                return null;
            }

            var entity = new UserReportParametersEntity
            {
                SaveAsPath = parameters.SaveAsPath,
                Id = parameters.Id,
                UseFilters = parameters.UseFilters,
                IncludeDFD = parameters.IncludeDFD,
                IncludeGlossary = parameters.IncludeGlossary,
                ReportTemplateId = parameters.ReportTemplateId,
                FormatType = parameters.FormatType,
                CreatePdfPrintVersion = parameters.CreatePdfPrintVersion
            };

            // Exactly one owner column is filled. An access-token initiator goes to AccessTokenId,
            // and any other type goes to UserId. A null initiator also takes the else branch and
            // leaves UserId null.
            if (initiator?.Type == InitiatorType.AccessToken)
            {
                entity.AccessTokenId = initiator?.Id;
            }
            else
            {
                entity.UserId = initiator?.Id;
            }

            return entity;
        }
    }
}
