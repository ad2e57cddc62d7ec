/*
 * Asynchronous client contract for a project's change history. It reads rows by project and
 * related entity, with or without a ChangeObjectType filter, and reads a single row by its numeric
 * id. It adds a comment, one prepared row or a batch of rows. Every call takes a cancellation
 * token and InvokeOptions, and both default to none.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using AI.Enterprise.Contracts.Model;

namespace AI.Enterprise.Contracts.ChangeHistory
{
	public interface IChangeHistoryClient
	{
		Task<IReadOnlyCollection<ProjectChangeHistoryRowModel>> GetProjectChangeHistoryAsync(
			ChangeObjectType objectType,
			Guid projectId,
			string relatedEntityId,
			CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None);

		Task<IReadOnlyCollection<ProjectChangeHistoryRowModel>> GetProjectChangeHistoryAsync(
			Guid projectId,
			string relatedEntityId,
			CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None);

		Task<ProjectChangeHistoryRowModel> GetProjectChangeHistoryRowAsync(
			Guid projectId,
			long rowId,
			CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None);

		/// <summary>
		/// Only the text, project and related entity are passed. The contract leaves the rest of
		/// the row, such as initiator and date, to the implementation.
		/// </summary>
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

		Task AddAsync(
			IReadOnlyCollection<ProjectChangeHistoryRowModel> rows,
			CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None);
	}
}
