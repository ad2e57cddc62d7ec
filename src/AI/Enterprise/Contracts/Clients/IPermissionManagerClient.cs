/*
 * Declares asynchronous lookups of a user by id, the current user, a user's membership and
 * initiators; every method takes an optional cancellation token and InvokeOptions that default to
 * none and InvokeOptions.None.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using AI.Enterprise.Contracts.Model.Initiator;
using AI.Enterprise.Models.Initiator;
using AI.Enterprise.Models.User;

namespace AI.Enterprise.Contracts.Clients;

public interface IPermissionManagerClient
{
    Task<UserModel> GetUserAsync(Guid id, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
    Task<UserModel> GetCurrentUserAsync(CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
    Task<MemberModel> GetMemberShipAsync(Guid userId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
    
    /// <summary>
    /// There are two overloads that find an initiator: this one by access token, and the next one
    /// by id together with its InitiatorType.
    /// </summary>
    Task<InitiatorModel> GetInitiatorAsync(string accessToken, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
    Task<InitiatorModel> GetInitiatorAsync(Guid id, InitiatorType type, CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);
}
