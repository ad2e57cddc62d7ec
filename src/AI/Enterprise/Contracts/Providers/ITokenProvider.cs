using Newtonsoft.Json.Linq;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace AI.Enterprise.Contracts.Providers
{
	/// <summary>
	/// An implementation of this interface should have the main functionality which provides the current token,
	/// the refreshing of tokens when close to expiration, and providing the ability to reset, to be used across
	/// different projects whether a desktop, CLI, or some other use-case.
	/// </summary>
	public interface ITokenProvider : IAsyncDisposable
	{
		/// <summary>
		/// Gets the GUID identifying the subject of the token, rarely - if ever - used across projects.
		/// </summary>
		Guid CurrentSubject { get; }
		/// <summary>
		/// Gets the current access token, should be requested through the use of the 
		/// <see cref="RefreshTokenAsync(bool, CancellationToken)"/> method.
		/// </summary>
		string CurrentToken { get; }
		/// <summary>
		/// Gets the refresh token, only used when it's required within an MSAL provider or its intent.
		/// </summary>
		string RefreshToken { get; }

		/// <summary>
		/// Handles the refreshing of the access token when it has expired, when forced, when request, etc.
		/// </summary>
		/// <param name="force">Indicates whether to force the token to be refreshed, even if not expired.</param>
		/// <param name="cancellationToken">Token to cancel the refresh operation.</param>
		/// <returns>An awaitable task.</returns>
		Task RefreshTokenAsync(bool force = false, CancellationToken cancellationToken = default);
		/// <summary>
		/// Boolean indicating whether the current token itself is valid and represents an active/current user.
		/// </summary>
		/// <param name="cancellationToken">Token to cancel the validation operation.</param>
		/// <returns>An awaitable <see cref="Task{TResult}"/> returning a boolean result.</returns>
		Task<bool> IsValidAsync(CancellationToken cancellationToken);


		/// <summary>
		/// An asynchronous handler when any exceptions occur in the token provider in order
		/// to handle them i.e. non refreshable token or any other.
		/// </summary>
		Func<Exception, Task> ErrorHandler { get; set; }
		/// <summary>
		/// An asynchronous handler when we try using a token provider but have no network connections in place, meaning
		/// we need a proxy to handle it.
		/// <para>
		/// Will return a boolean. True means a proxy has been installed by the callback, and false otherwise.
		/// </para>
		/// </summary>
		Func<Task<bool>> ProxyRequiredErrorHandler { get; set; }
		/// <summary>
		/// An asynchronous handler when we dispose the object, in order to handle it from outside the provider/object.
		/// </summary>
		Func<Task> DisposeHandler { get; set; }
	}
}
