using System.Threading;
using System.Threading.Tasks;
using AI.Enterprise.Contracts;
using AI.Enterprise.Models.Logging;
using AI.Enterprise.Models.ScanScheduler;
using AI.Enterprise.Models.SettingsProvider;

namespace AI.Enterprise.API.Client.Settings;

/// <summary>
/// Client API for managing settings provider on server
/// </summary>
public interface ISettingsClient
{
	
	/// <summary>
	/// Get settings
	/// </summary>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <param name="options">Invoke request settings</param>
	/// <returns>Settings</returns>
	Task<SettingsScopeModel> GetSettingsAsync(CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

	/// <summary>
	/// Get log settings
	/// </summary>
	/// <param name="cancellationToken">Cancellation token</param>
	/// <param name="options">Invoke request settings</param>
	/// <returns>Log settings</returns>
	Task<LogSettingsModel> GetLogSettingsAsync(CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

	/// <summary>
	/// Get scan scheduler settings
	/// </summary>
	/// <param name="cancellationToken">Cancellation token</param>
    /// <param name="options">Invoke request settings</param>
	/// <returns>Scan scheduler settings</returns>
	Task<ScanSchedulerSettingsModel> GetScanSchedulerSettingsAsync(CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

	/// <summary>
	/// Update scan scheduler settings
	/// </summary>
	/// <param name="settings">Settings</param>
	/// <param name="cancellationToken">Cancellation token</param>
    /// <param name="options">Invoke request settings</param>
	Task UpdateScanSchedulerSettingsAsync(ScanSchedulerSettingsModel settings, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
}
