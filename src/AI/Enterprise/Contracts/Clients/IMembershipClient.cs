/*
 * Contract for membership lookups. It fetches users by id, by a batch of ids or as the current
 * user, reads a user's membership record, and gets initiator info either from an access token or
 * from an id with an initiator type. Every method takes an optional cancellation token and invoke
 * options that default to None.
 */
using AI.Enterprise.Models.Initiator;
using AI.Enterprise.Models.User;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using AI.Enterprise.Contracts.Model.Initiator;

namespace AI.Enterprise.Contracts.Clients
{
    public interface IMembershipClient
    {
        Task<UserModel> GetUserAsync(
            Guid id,
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Ids are passed as an array, so several users come back in one call.
        /// </summary>
        Task<IReadOnlyCollection<UserModel>> GetUsersAsync(
            Guid[] ids,
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        Task<UserModel> GetCurrentUserAsync(
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// The nullable result lets a user with no membership return null.
        /// </summary>
        Task<MemberModel?> GetMemberShipAsync(
            Guid userId,
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Gets initiator info by access token.
        /// </summary>
        /// <param name="accessToken">Access token.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <param name="options">Flag for disable some type or retries.</param>
        /// <returns>Initiator info.</returns>
        Task<InitiatorModel> GetInitiatorAsync(
            string accessToken,
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// This overload finds the initiator by id and initiator type instead of by access token.
        /// </summary>
        Task<InitiatorModel> GetInitiatorAsync(
            Guid id,
            InitiatorType type,
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);
    }
}
