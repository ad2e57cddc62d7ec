/*
 * Maps report parameters between the request model and the storage entity. It uses the same
 * initiator routing as the domain mapping but carries no Id in either direction. Null input yields
 * null.
 */
namespace AI.Enterprise.Contracts.Extensions
{
    using Model.Initiator;
    using Report;

    public static class UserReportParametersModelExtensions
    {
        public static UserReportParametersModel ToModel(this UserReportParametersEntity entity) =>
            entity == null ? null : new UserReportParametersModel
            {
                SaveAsPath = entity.SaveAsPath,
                UseFilters = entity.UseFilters,
                IncludeDFD = entity.IncludeDFD,
                IncludeGlossary = entity.IncludeGlossary,
                ReportTemplateId = entity.ReportTemplateId,
                FormatType = entity.FormatType,
                CreatePdfPrintVersion = entity.CreatePdfPrintVersion
            };

        public static UserReportParametersEntity ToEntity(this UserReportParametersModel parameters, InitiatorModel initiator)
        {
            if (parameters == null)
            {
                return null;
            }

            // The model has no Id, so the new entity's Id is not set here and keeps the entity's
            // default value.
            var entity = new UserReportParametersEntity
            {
                SaveAsPath = parameters.SaveAsPath,
                UseFilters = parameters.UseFilters,
                IncludeDFD = parameters.IncludeDFD,
                IncludeGlossary = parameters.IncludeGlossary,
                ReportTemplateId = parameters.ReportTemplateId,
                FormatType = parameters.FormatType,
                CreatePdfPrintVersion = parameters.CreatePdfPrintVersion
            };

            // Only the access-token type routes the initiator Id to AccessTokenId. Every other
            // type writes it to UserId, and a null initiator gives a null UserId.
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
