namespace AI.Enterprise.Contracts.ScanScheduler
{
	/// <summary>
	/// Integer values are part of the contract. Pending, Scheduled and Scan are in-progress states.
	/// Aborted, Finished and Failed are final.
	/// </summary>
	public enum ScanStatusType
	{
		/// <summary>
		/// Задача создана, но в очередь для сканирования не отправлена.
		/// </summary>
		Pending = 0,

		/// <summary>
		/// Задача отправлена на обработку, подходящие агенты еще не найдены.
		/// </summary>
		Scheduled = 1,

		/// <summary>
		/// Задача выполняется.
		/// </summary>
		Scan = 2,

		/// <summary>
		/// Сканирование прервано.
		/// </summary>
		Aborted = 3,

		/// <summary>
		/// Сканирование завершено.
		/// </summary>
		Finished = 4,

		/// <summary>
		/// Сканирование выполнено с ошибкой.
		/// </summary>
		Failed = 5
    }
}
