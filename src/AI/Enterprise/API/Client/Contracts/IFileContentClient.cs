using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.Models;
using Messages.DataContracts;
using Messages.DataContracts.Enums;

namespace AI.Enterprise.API.Client.Contracts {
    /// <summary>
    /// Interface for work with file content.
    /// </summary>
    public interface IFileContentClient {
        /// <summary>
        /// Get file content.
        /// </summary>
        /// <param name="projectId">Project ID.</param>
        /// <param name="file">File path.</param>
        /// <param name="cancellationToken">Special cancellation token.</param>
        /// <param name="options">API-call options.</param>
        /// <returns>File as a stream.</returns>
        Task<Stream> GetFileContentAsync(Guid projectId, string file, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        
        /// <summary>
        /// Clone SC repository.
        /// </summary>
        /// <param name="projectId">Project ID.</param>
        /// <param name="cleanCheckoutDir">Clean checkout directory if it's exists.</param>
        /// <param name="repoSettings">Source Tree settings.</param>
        /// <param name="isNew">Is project new flag (not saved somewhere yet).</param>
        /// <param name="cancellationToken">Special cancellation token.</param>
        /// <param name="options">API-call options.</param>
        /// <returns></returns>
        Task<bool> CheckoutRepositoryAsync(Guid projectId, bool cleanCheckoutDir, SourceControlSettings repoSettings, bool isNew, CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Update SC repository with a pull command.
        /// </summary>
        /// <param name="projectId">Project ID.</param>
        /// <param name="repoSettings">Source Tree settings.</param>
        /// <param name="isNew">Is project new flag (not saved somewhere yet).</param>
        /// <param name="cancellationToken">Special cancellation token.</param>
        /// <param name="options">API-call options.</param>
        /// <returns></returns>
        Task<bool> UpdateRepositoryAsync(Guid projectId, SourceControlSettings repoSettings, bool isNew, CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Return a list of branches for a SC repository.
        /// </summary>
        /// <param name="projectId">Project ID.</param>
        /// <param name="repoSettings">Source Tree settings.</param>
        /// <param name="isNew">Is project new flag (not saved somewhere yet).</param>
        /// <param name="cancellationToken">Special cancellation token.</param>
        /// <param name="options">API-call options.</param>
        /// <returns></returns>
        Task<IReadOnlyCollection<string>> GetBranchesAsync(Guid projectId, SourceControlSettings repoSettings, bool isNew, CancellationToken cancellationToken = default, 
            InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Return current commit ID for SC repository.
        /// </summary>
        /// <param name="projectId">Project ID.</param>
        /// <param name="repoSettings">Source Tree settings.</param>
        /// <param name="cancellationToken">Special cancellation token.</param>
        /// <param name="options">API-call options.</param>
        /// <returns></returns>
        Task<string> GetCurrentCommitIdAsync(Guid projectId, SourceControlSettings repoSettings, CancellationToken cancellationToken = default, 
            InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Return a list of supported source control credential types.
        /// </summary>
        /// <param name="settings">Source Tree settings.</param>
        /// <param name="cancellationToken">Special cancellation token.</param>
        /// <param name="options">API-call options.</param>
        /// <returns></returns>
        Task<IReadOnlyCollection<SourceControlCredentalsType>> GetSourceControlSupportedCredentialsAsync(SourceControlSettings settings, CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Return a list of SC projects from provider (e.g. GitHub).
        /// </summary>
        /// <param name="projectId">Project ID.</param>
        /// <param name="repoSettings">Source Tree settings.</param>
        /// <param name="isNew">Is project new flag (not saved somewhere yet).</param>
        /// <param name="cancellationToken">Special cancellation token.</param>
        /// <param name="options">API-call options.</param>
        /// <returns></returns>
        Task<IReadOnlyCollection<string>> GetSourceControlProjectsAsync(Guid projectId, SourceControlSettings repoSettings, bool isNew, CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Check if SC settings are valid.
        /// </summary>
        /// <param name="projectId">Project ID.</param>
        /// <param name="repoSettings">Source Tree settings.</param>
        /// <param name="cancellationToken">Special cancellation token.</param>
        /// <param name="options">API-call options.</param>
        /// <returns></returns>
        Task<bool> CheckSourceControlSettingsIsValidAsync(Guid projectId, SourceControlSettings repoSettings, CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Check SC connection.
        /// </summary>
        /// <param name="projectId">Project ID.</param>
        /// <param name="repoSettings">Source Tree settings.</param>
        /// <param name="cancellationToken">Special cancellation token.</param>
        /// <param name="options">API-call options.</param>
        /// <returns></returns>
        Task<bool> CheckSourceControlConnectionAsync(Guid projectId, SourceControlSettings repoSettings, CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);
    }
}
