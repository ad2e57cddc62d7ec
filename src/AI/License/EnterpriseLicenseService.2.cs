/*
 * Caches license data fetched from the enterprise license API and answers ILicenseService queries
 * from that cache. RefreshAsync must run before queries reflect a license; until then the project
 * limit reads 0, validity false and no language matches.
 */
using AI.Domain.ScanSettings.Enums;
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.Clients.License;
using AI.Enterprise.Models.License;
using AI.License.Common;
using Microsoft.Extensions.Logging;

namespace AI.License;

public sealed class EnterpriseLicenseService : ILicenseService
{
    private readonly IEnterpriseLicenseApiClient _licenseApiClient;

    private readonly ILogger _logger;

    /// <summary>
    /// Replaced wholesale on each successful refresh, not merged.
    /// </summary>
    private HashSet<ProgrammingLanguageGroup> _limitedToProgrammingLanguages;

    private EnterpriseLicenseModel _license;

    public EnterpriseLicenseService(ILogger<EnterpriseLicenseService> logger, IEnterpriseLicenseApiClient licenseApiClient)
    {
        this._logger = logger;
        this._licenseApiClient = licenseApiClient;
        this._limitedToProgrammingLanguages = [];
    }

    public int GetCountOfProjectsLimitation()
    {
        return this._license?.LimitProjects ?? 0;
    }

    public bool IsValid()
    {
        return this._license?.IsValid ?? false;
    }

    public bool ContainsLanguage(ProgrammingLanguageGroup language)
    {
        return this._limitedToProgrammingLanguages.Contains(language);
    }

    public async Task RefreshAsync()
    {
        try
        {
            // Passing CancellationToken.None means callers cannot cancel this fetch.
            EnterpriseLicenseModel? license = await this._licenseApiClient.GetLicenseDataAsync(InvokeOptions.None, CancellationToken.None);
            this._license = license;
            // Rebuilt as a set so ContainsLanguage lookups are constant-time; duplicate entries
            // collapse.
            this._limitedToProgrammingLanguages = this._license.Languages.ToHashSet();
        }
        catch (Exception exception)
        {
            // Every exception is logged, not rethrown, so callers of RefreshAsync never see it.
            this._logger.LogError(exception: exception, "Invalid license");
        }
    }
}
