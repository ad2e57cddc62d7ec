using System;
using System.Threading;
using System.Threading.Tasks;
using AI.Enterprise.Contracts;

namespace AI.CredentialsContracts
{
    /// <summary>
    /// Report credentials are keyed by project id and global settings id.
    /// </summary>
    public interface IReportCredentialsClient
    {
        /// <summary>
        /// Get the Report Credentials.
        /// </summary>
        /// <param name="id">Project Id.</param>
        /// <param name="globalSettingsId">GlobalSettings Id.</param>
        /// <returns>Credentials.</returns>
        Task<string> GetReportCredentialsAsync(
            Guid id,
            Guid globalSettingsId,
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Update the Report Credentials.
        /// </summary>
        /// <param name="id">Project Id.</param>
        /// <param name="globalSettingsId">GlobalSettings Id.</param>
        /// <param name="credentials">Credentials.</param>
        /// <returns>Is Success.</returns>
        Task<bool> UpdateReportCredentialsAsync(
            Guid id,
            Guid globalSettingsId,
            ICredentials credentials,
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);
    }
}
