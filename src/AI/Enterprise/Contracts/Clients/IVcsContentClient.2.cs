using AI.Enterprise.Models.ProjectWizard;

namespace AI.Enterprise.Contracts.Clients;

/// <summary>
/// Client for VCS content service.
/// </summary>
public interface IVcsContentClient
{
    /// <summary>
    /// Checkout repository content.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="repoSettings">Repository item from CreateProject when choosing source type = Repository.</param>
    /// <param name="isNew">Flag, indicates whether it's a new source or we're updating the source.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>True if project was checkout successfully.</returns>
    Task<bool> CheckoutRepositoryAsync(
        Guid projectId,
        SourceControlSettingsModel repoSettings,
        bool isNew,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Get repository branches.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="project">Project.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>Branch names.</returns>
    Task<IReadOnlyCollection<string>> GetBranchesAsync(
        Guid projectId,
        string project,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Get repository projects.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>Projects.</returns>
    Task<IReadOnlyCollection<string>> GetSourceControlProjectsAsync(
        Guid projectId,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Update repository content.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="repoSettings">Repository item from EditProject when choosing source type = Repository.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>True if project was updated successfully.</returns>
    Task<bool> UpdateRepositoryAsync(
        Guid projectId,
        SourceControlSettingsModel repoSettings,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);
}
