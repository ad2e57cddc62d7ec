using Messages.DataContracts.GlobalSettings;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Threading;
using AI.Enterprise.Contracts.Model;
using Messages.DataContracts;

namespace AI.Enterprise.Contracts.SettingsProvider
{
	/// <summary>
	/// Client for server settings: log download, the server certificate and proxy settings.
	/// </summary>
	public interface IEnterpriseSettingsProviderApiClient
	{
		/// <summary>
		/// Скачать файлы с логами сервера
		/// </summary>
		/// <param name="dateFrom">Дата от</param>
		/// <param name="dateTo">Дата до</param>
		/// <param name="cancellationToken">Токен отмены запроса</param>
		/// <param name="options">Настройки логгирования запроса</param>
		Task<Stream> GerServerLogsStreamAsync(
			DateTime? dateFrom,
			DateTime? dateTo,
			CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None);

		/// <summary>
		/// Сменить сертификат сервера
		/// </summary>
		/// <param name="certFilePath">Путь до файла сертификата</param>
		/// <param name="certPwd">Пароль к сертификату</param>
		/// <param name="cancellationToken">Токен отмены запроса</param>
		Task ChangeServerCertificateAsync(
			string certFilePath,
			string certPwd,
			CancellationToken cancellationToken = default);

		/// <summary>
		/// Returns information about the certificate the server currently uses.
		/// </summary>
		Task<CertificateInfoModel> GerServerCertificateAsync(
			CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None);

		/// <summary>
		/// Proxy settings are read and written as a whole object.
		/// </summary>
		Task<ProxySettings> GetProxySettingsAsync(
			CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None);

		Task SetProxySettingsAsync(
			ProxySettings proxySettings,
			CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None);
	}

	/// <summary>
	/// Keys under which settings are stored. The string values are what is matched.
	/// </summary>
	public static class SettingsNames
	{
		public const string ConnectionString = "ConnectionString";

		public const string QueueSettings = "QueueSettings";

		public const string LicenseSettings= "LicenseSettings";

		/// <summary>
		/// Прокси для обновления списков уязвимостей
		/// </summary>
		public const string CveFeedProxySettings = "CveFeedProxySettings";
	}
}
