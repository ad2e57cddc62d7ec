using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using AI.Enterprise.Models.ScanScheduler;
using Messages.DataContracts.Enums;

namespace AI.Enterprise.Contracts
{
	/// <summary>
	/// Client contract for the scan scheduler. Every call takes an optional cancellation token and
	/// InvokeOptions, which default to InvokeOptions.None. Agents are addressed by their Guid and
	/// scans by the Guid of their scan result. StartScanAsync takes a project id and returns a
	/// Guid. ScheduleAsync takes an existing scan result id instead.
	/// </summary>
	public interface IScanSchedulerApiClient
	{
		/// <summary>
		/// Получить список всех агентов сканирования
		/// </summary>
		Task<IReadOnlyCollection<ScanAgentModel>> GetAllAgentsAsync(
			CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None);

		/// <summary>
		/// Получить список очереди сканирования
		/// </summary>
		Task<IReadOnlyCollection<ScanQueueModel>> GetScanQueueAsync(
			CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None);

		/// <summary>
		/// Отправить на сканирование
		/// </summary>
		/// <param name="scanResultId">Идентификатор результата сканирования</param>
		/// <param name="scanType">Тип сканирования</param>
		Task ScheduleAsync(
			Guid scanResultId,
			ScanType scanType,
			CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None);

		/// <summary>
		/// Приостановить агент сканирования
		/// </summary>
		/// <param name="stopScan">Остановить ли запущенное сканирование</param>
		Task SuspendAsync(
			Guid scanAgentId,
			bool stopScan,
			CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None);

		/// <summary>
		/// Есть ли активные агенты сканирования
		/// </summary>
		Task<bool> HasActiveAgentsAsync(
			CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None);

		/// <summary>
		/// Удалить неактивный агент сканирования
		/// </summary>
		Task DeleteInactiveAgentAsync(Guid scanAgentId,
			CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None);

		/// <summary>
		/// Снять агент сканирования с паузы
		/// </summary>
		Task SetActiveAgentAsync(
			Guid scanAgentId,
			CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None);

		/// <summary>
		/// Запустить сканирование для проекта
		/// </summary>
		/// <param name="projectId">Идентификатор проекта</param>
		/// <param name="scanType">Тип сканирования</param>
		/// <param name="additionalParameters">Дополнительные параметры</param>
		/// <param name="cancellationToken">Токен отмены запроса</param>
		/// <param name="options">Настройки логгирования запроса</param>
		Task<Guid> StartScanAsync(
			Guid projectId,
			ScanType scanType,
			IReadOnlyDictionary<string, string> additionalParameters,
			CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None);

		/// <summary>
		/// Остановить выполнение сканирования
		/// </summary>
		/// <param name="scanResultId">Идентификатор результата сканирования</param>
		/// <param name="cancellationToken">Токен отмены запроса</param>
		/// <param name="options">Настройки логгирования запроса</param>
		Task<bool> StopScanAsync(
			Guid scanResultId,
			CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None);

		/// <summary>
		/// Остановить выполнение всех сканов
		/// </summary>
		/// <param name="cancellationToken">Токен отмены запроса</param>
		/// <param name="options">Настройки логгирования запроса</param>
		Task<bool> StopAllScansAsync(
			CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None);

		/// <summary>
		/// Проверить, заблокирован ли планировщик сканирования
		/// </summary>
		Task<bool> IsScanSchedulerLockedAsync(
			CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None);
	}
}
