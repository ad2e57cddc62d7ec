/*
 * Exposes license validity, project limit, language checks and refresh.
 */
using AI.Domain.ScanSettings.Enums;

namespace AI.License.Common;

public interface ILicenseService
{
    int GetCountOfProjectsLimitation();

    bool IsValid();

    Task RefreshAsync();

    bool ContainsLanguage(ProgrammingLanguageGroup language);
}
