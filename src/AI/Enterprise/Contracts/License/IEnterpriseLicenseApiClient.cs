using System.Threading;
using System.Threading.Tasks;
using AI.Enterprise.License;

namespace AI.Enterprise.Contracts.License
{
	/// <summary>
	/// Client for licensing. The fingerprint identifies this server so that a license can be
	/// generated for it. Uploading a key takes a path to the key file.
	/// </summary>
	public interface IEnterpriseLicenseApiClient
	{
		/// <summary>
		/// Получить данные о тущей лицензии
		/// </summary>
		/// <param name="cancellationToken">Токен отмены запроса</param>
		/// <param name="options">Настройки логгирования запроса</param>
		Task<EnterpriseLicenseData> GetLicenseDataAsync(
			CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None);

		/// <summary>
		/// Получить отпечаток сервера для последующей генерации лицензии.
		/// </summary>
		Task<string> GetFingerprintAsync(
			CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None);

		/// <summary>
		/// Загрузить ключ лицензии в систему
		/// </summary>
		/// <param name="pathToFile">Путь к лицензионному ключу</param>
		/// <param name="cancellationToken">Токен отмены запроса</param>
		/// <param name="options">Настройки логгирования запроса</param>
		Task UploadLicenseKeyAsync(
			string pathToFile,
			CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None);
	}
}
