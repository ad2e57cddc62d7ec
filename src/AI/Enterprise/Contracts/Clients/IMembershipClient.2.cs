using AI.Domain.Initiator;
using AI.Enterprise.Models.Initiator;
using AI.Enterprise.Models.User;

namespace AI.Enterprise.Contracts.Clients;

/// <summary>
/// Client for membership service.
/// </summary>
public interface IMembershipClient
{
    /// <summary>
    /// Get user.
    /// </summary>
    /// <param name="id">Id.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>User.</returns>
    Task<UserModel> GetUserAsync(Guid id, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Get users.
    /// </summary>
    /// <param name="ids">Ids.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>User.</returns>
    Task<IReadOnlyCollection<UserModel>> GetUsersAsync(Guid[] ids, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Get current user.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>Current user.</returns>
    Task<UserModel> GetCurrentUserAsync(CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Get membership of user in organization.
    /// </summary>
    /// <param name="userId">User id.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>Member.</returns>
    Task<MemberModel> GetMemberShipAsync(Guid userId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Get initiator model from token.
    /// </summary>
    /// <param name="accessToken">Access token.</param>
    /// <param name="cancellationToken">Token should be used to cancel operation if needed.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>Initiator.</returns>
    Task<InitiatorModel> GetInitiatorAsync(string accessToken, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Get initiator.
    /// </summary>
    /// <param name="id">Id.</param>
    /// <param name="type">Initiator type.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>Initiator.</returns>
    Task<InitiatorModel> GetInitiatorAsync(Guid id, InitiatorType type, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
}
