/*
 * Declares the license queries: project limit, validity, refresh and allowed language groups.
 */
using AI.Domain.ScanSettings.Enums;

namespace AI.License.Common
{
    public interface ILicenseService
    {
        int GetCountOfProjectsLimitation();
        bool IsValid();
        Task RefreshAsync();
        bool ContainsLanguage(ProgrammingLanguageGroup language);
    }
}
