/*
 * Contract of a notifications client: connect and disconnect, send typed messages by notification
 * type name, and subscribe or unsubscribe handlers, optionally narrowed to message ids.
 */
using AI.Enterprise.Contracts;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace AI.Enterprise.Notifications.Client.Interfaces
{
    public interface INotificationsClient
    {
        bool IsConnected { get; }

        DateTime? LastSyncDate { get; }

        /// <summary>
        /// In NotificationsClient, connection errors are passed to this delegate, and while it is
        /// null they are dropped.
        /// </summary>
        Func<Exception, Task> ErrorHandler { get; set; }

        Task ConnectAsync(CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        Task DisconnectAsync(CancellationToken cancellationToken = default);

        Task SendMessageAsync<T>(string notificationTypeName, T data, CancellationToken cancellationToken = default);

        /// <summary>
        /// In NotificationsClient, the server subscribe call runs before the handler is registered
        /// locally, so a failed call leaves no handler behind.
        /// </summary>
        Task SubscribeOnMessageAsync<T>(string notificationTypeName, Action<T> handler, IReadOnlyCollection<Guid> messageIds = null, CancellationToken cancellationToken = default);

        Task SubscribeOnMessageAsync<T>(string notificationTypeName, Func<T, Task> handler, IReadOnlyCollection<Guid> messageIds = null, CancellationToken cancellationToken = default);

        /// <summary>
        /// In NotificationsClient, null messageIds removes the whole saved subscription of the
        /// type, while given ids remove only those.
        /// </summary>
        Task UnsubscribeOnMessageAsync(string notificationTypeName, IReadOnlyCollection<Guid> messageIds = null, CancellationToken cancellationToken = default);
    }
}
