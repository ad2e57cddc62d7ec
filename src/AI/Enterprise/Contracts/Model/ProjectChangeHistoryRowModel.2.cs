using System;
using System.Collections.Generic;
using AI.Enterprise.Contracts.ChangeHistory;

namespace AI.Enterprise.Contracts.Model
{
	/// <summary>
	/// Строчка истории изменений дефекта.
	/// </summary>
	public class ProjectChangeHistoryRowModel
	{
		/// <summary>
		/// Идентификатор записи.
		/// </summary>
		public long? Id { get; set; }
		
		/// <summary>
		/// Тип изменённого объекта.
		/// </summary>
		public ChangeObjectType ChangeObjectType { get; set; }

		/// <summary>
		/// Идентификатор проекта.
		/// </summary>
		public Guid ProjectId { get; set; }

		/// <summary>
		/// Идентификатор объекта (UID дефекта, идентификатор проекта).
		/// </summary>
		public string RelatedEntityId { get; set; }

		/// <summary>
		/// Текст комментария, если тип ChangeType == Comment
		/// </summary>
		public string Text { get; set; }

		/// <summary>
		/// Kind of change. When it is Comment, Text carries the comment.
		/// </summary>
		public IssueChangeType ChangeType { get; set; }

		/// <summary>
		/// DateTimeOffset, so the offset is kept along with the time.
		/// </summary>
		public DateTimeOffset CreationDate { get; set; }

		/// <summary>
		/// Инициатор. Кто создал запись.
		/// </summary>
		public UserInfoModel Initiator { get; set; }

		/// <summary>
		/// Old and new values for each changed field, named by the constants in DetailsNames.
		/// </summary>
		public IReadOnlyCollection<ProjectChangeHistoryDetailsRowModel> Details { get; set; }
	}

	/// <summary>
	/// Информация об изменении.
	/// </summary>
	public class ProjectChangeHistoryDetailsRowModel
	{
		/// <summary>
		/// Имя изменения.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Старое значение.
		/// </summary>
		public string Old { get; set; }

		/// <summary>
		/// Новое значение.
		/// </summary>
		public string New { get; set; }
	}
}
