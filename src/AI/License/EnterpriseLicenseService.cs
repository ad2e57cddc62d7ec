/*
 * Caches an enterprise license fetched through an API client and answers limit, validity and
 * language queries from that cache. Until a RefreshAsync call succeeds, the queries report zero
 * projects, an invalid license and no languages.
 */
using AI.Domain.ScanSettings.Enums;
using AI.Enterprise.Contracts.Clients.License;
using AI.Enterprise.Models.License;
using AI.License.Common;
using Microsoft.Extensions.Logging;

namespace AI.License
{
    public sealed class EnterpriseLicenseService : ILicenseService
    {
        private readonly IEnterpriseLicenseApiClient _licenseApiClient;
        private readonly ILogger _logger;
        private HashSet<ProgrammingLanguageGroup> _limitedToProgrammingLanguages;
        private EnterpriseLicenseModel _license;

        public EnterpriseLicenseService(ILogger<EnterpriseLicenseService> logger, IEnterpriseLicenseApiClient licenseApiClient)
        {
            _logger = logger;
            _licenseApiClient = licenseApiClient;

            // Starts empty so ContainsLanguage returns false instead of failing before the first
            // refresh.
            _limitedToProgrammingLanguages = new HashSet<ProgrammingLanguageGroup>();
        }

        public int GetCountOfProjectsLimitation()
        {
            return _license?.LimitProjects ?? 0;
        }

        public bool IsValid()
        {
            return _license?.IsValid ?? false;
        }

        public bool ContainsLanguage(ProgrammingLanguageGroup language)
        {
            // Checks against the set rebuilt from the license on each successful refresh.
            return _limitedToProgrammingLanguages.Contains(language);
        }

        public async Task RefreshAsync()
        {
            try
            {
                var licenseData = await _licenseApiClient.GetLicenseDataAsync();
                _license = licenseData;

                _limitedToProgrammingLanguages = _license.Languages.ToHashSet();
            }
            catch (Exception e)
            {
                // A failed fetch leaves the previous license and language set in place; the error
                // is logged and not rethrown to the caller.
                _logger.LogError(e, "Invalid license");
            }
        }
    }
}
