/*
 * Declares reads and writes of a project's change history rows: listing rows for a related entity,
 * fetching one row by id, adding a comment, and adding rows singly or as a batch. Every member
 * takes a cancellation token and InvokeOptions, and both are optional.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using AI.Domain.ChangeHistory;
using AI.Enterprise.Models.ChangeHistory;

namespace AI.Enterprise.Contracts.Clients;

public interface IChangeHistoryClient
{
    /// <summary>
    /// This overload takes a ChangeObjectType in addition to the project and related entity id,
    /// while the overload after it takes only those two.
    /// </summary>
    Task<IReadOnlyCollection<ProjectChangeHistoryRowModel>>
        GetProjectChangeHistoryAsync(ChangeObjectType objectType,
                                     Guid projectId,
                                     string relatedEntityId,
                                     CancellationToken cancellationToken = default,
                                     InvokeOptions options = InvokeOptions.None);

    Task<IReadOnlyCollection<ProjectChangeHistoryRowModel>>
        GetProjectChangeHistoryAsync(Guid projectId,
                                     string relatedEntityId,
                                     CancellationToken cancellationToken = default,
                                     InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Looks up a single row by its long row id within the given project.
    /// </summary>
    Task<ProjectChangeHistoryRowModel> GetProjectChangeHistoryRowAsync(
        Guid projectId,
        long rowId,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    Task AddCommentAsync(
        string comment,
        Guid projectId,
        string relatedEntityId,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    Task AddAsync(
        ProjectChangeHistoryRowModel row,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Batch form of AddAsync that takes a read-only collection of rows instead of one.
    /// </summary>
    Task AddAsync(
        IReadOnlyCollection<ProjectChangeHistoryRowModel> rows,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);
}
