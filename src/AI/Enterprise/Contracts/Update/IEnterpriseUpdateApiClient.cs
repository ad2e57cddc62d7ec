using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace AI.Enterprise.Contracts.Update
{
	/// <summary>
	/// Client for product updates. The progress callbacks receive a percentage. Downloads return a
	/// string and take a target directory.
	/// </summary>
	public interface IEnterpriseUpdateApiClient
	{
		/// <summary>
		/// Загрузить пакет с обновлением.
		/// </summary>
		Task UploadEnterpriseArchiveAsync(
			string pathToFile,
			Action<int> onProgress,
			CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None);

		/// <summary>
		/// product is a product name string, as described on the download methods below.
		/// </summary>
		Task<string> GetLatestVersionAsync(
			string product,
			CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None);

		Task<string> GetCurrentVersionAsync(
			string product,
			CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None);

		/// <summary>
		/// Takes both a product name and a version to compare.
		/// </summary>
		Task<bool> HasNewVersionAsync(
			string product,
			string version,
			CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None);

		/// <summary>
		/// Reports whether an update candidate is present on the server.
		/// </summary>
		Task<bool> HasCandidateAsync(
			CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None);

		/// <summary>
		/// Returns the current update state of the server.
		/// </summary>
		Task<UpdateStatusType> GetServerUpdateStatusAsync(
			CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None);

		/// <summary>
		/// Загрузить последний дистрибутив
		/// </summary>
		/// <param name="product">Наименование продукта <see cref="UpdateProduct"/></param>
		/// <param name="pathToDownload">Путь до директории где будет создан файл дистрибутива </param>
		/// <param name="progress">progress in %</param>
		Task<string> DownloadLatestDistrAsync(
			string product,
			string pathToDownload,
			Action<int> progress,
			CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None);

		/// <summary>
		/// Загрузить определенный дистрибутив
		/// </summary>
		/// <param name="product">Наименование продукта <see cref="UpdateProduct"/></param>
		/// <param name="version">версия дистрибутива</param>
		/// <param name="pathToDownload">Путь до директории где будет создан файл дистрибутива </param>
		/// <param name="progress">progress in %</param>
		Task<string> DownloadDistrAsync(
			string product,
			string version,
			string pathToDownload,
			Action<int> progress,
			CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None);

		/// <summary>
		/// isHardUpdate is passed straight through to the server.
		/// </summary>
		Task RunServerUpdateAsync(
			ServerUpdateRunParameters serverUpdateRunParameters,
			bool isHardUpdate,
			CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None);

		/// <summary>
		/// Провалидировать перед сохранением параметров конфигов сервера, файлов распакованного обновления
		/// </summary>
		Task<IReadOnlyDictionary<string, ValidationResult>> ValidateAsync(
			IDictionary<string, string> parameters,
			CancellationToken token,
			InvokeOptions options = InvokeOptions.None);

		/// <summary>
		/// Lists server configuration parameters that differ between the running server and the
		/// candidate.
		/// </summary>
		Task<IReadOnlyCollection<ServerConfigParameterMetadata>> CompareCurrentServerConfigsWithCandidateAsync(
			CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None);

		/// <summary>
		/// Загрузить обновление с сервера FUS
		/// </summary>
		Task DownloadPackageFromFusAsync(
			CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None);

		/// <summary>
		/// Callback for exceptions, which the implementation decides when to invoke.
		/// </summary>
		Func<Exception, Task> ErrorHandler { get; set; }
	}
}
