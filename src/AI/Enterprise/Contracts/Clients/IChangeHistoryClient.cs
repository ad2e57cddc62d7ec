using AI.Domain.ChangeHistory;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace AI.Enterprise.Contracts.Clients
{
    /// <summary>
    /// In both GetHistoryAsync overloads relatedEntityId is a string, not a Guid. The overloads
    /// differ only in the objectType filter.
    /// </summary>
    public interface IChangeHistoryClient
    {
        /// <summary>
        /// Returns change history rows for specified related entity in the specified branch and for specified object type. 
        /// </summary>
        Task<IReadOnlyCollection<ChangeHistoryRowModel>> GetHistoryAsync(
            Guid branchId,
            string relatedEntityId,
            ChangeObjectType objectType,
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Gets entity change history (all types) for specified related entity.
        /// </summary>
        Task<IReadOnlyCollection<ChangeHistoryRowModel>> GetHistoryAsync(
            Guid branchId,
            string relatedEntityId,
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// A single row is addressed by its branch plus a long row id.
        /// </summary>
        Task<ChangeHistoryRowModel> GetHistoryRowAsync(
            Guid branchId,
            long rowId,
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        Task AddAsync(
            ChangeHistoryRowModel row,
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// This is the batch overload. A lone ChangeHistoryRowModel binds to the single-row
        /// AddAsync above.
        /// </summary>
        Task AddAsync(
            IReadOnlyCollection<ChangeHistoryRowModel> rows,
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);
    }
}
