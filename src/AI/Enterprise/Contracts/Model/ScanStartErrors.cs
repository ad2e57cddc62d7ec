using System;

namespace AI.Enterprise.Contracts.Model
{
	/// <summary>
	/// Bit flags, so several errors can be combined. For example, License | Language equals 5.
	/// Every new member must be a new power of two.
	/// </summary>
	[Flags]
	public enum ScanStartErrors
	{
		/// <summary>
		/// Zero means no bits are set, which means no error.
		/// </summary>
		None = 0,

		/// <summary>
		/// Нет лицензии на модуль сканирования
		/// </summary>
		License = 1,

		/// <summary>
		/// Не удалось получить данные для получения исходных кодов
		/// </summary>
		Sources = 2,

		/// <summary>
		/// Не удалось получить язык проверки
		/// </summary>
		Language = 4,

		/// <summary>
		/// Ошибка при передаче модулей сканирования
		/// </summary>
		Modules = 8,

		/// <summary>
		/// Когда истекла лицензия
		/// </summary>
		LicenseExpired = 16,

		/// <summary>
		/// Сканирования запущены, но не приняты к исполнению, тк заблокированы ScanScheduler'ом
		/// </summary>
		ScanSchedulerIsLocked = 32
	}
}
