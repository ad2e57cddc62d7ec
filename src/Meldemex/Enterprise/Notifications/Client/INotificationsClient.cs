/*
 * Declares a notifications client: connecting and disconnecting, sending typed data under a
 * notification type name, and subscribing or unsubscribing handlers, optionally narrowed to
 * specific message ids. Connection state and the last sync date are read-only, while ErrorHandler
 * can be replaced by callers.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using MELDEMEX.Enterprise.Contracts;
using Microsoft.Extensions.Logging;
using SignalR.Client;

// ReSharper disable once CheckNamespace
namespace MELDEMEX.Enterprise.Notifications.Client
{
    public interface INotificationsClient
    {
        bool IsConnected { get; }
        DateTime? LastSyncDate { get; }

        Func<Exception, Task> ErrorHandler { get; set; }

        Task ConnectAsync(CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.Break);

        Task DisconnectAsync(CancellationToken cancellationToken = default);

        Task SendMessageAsync<T>(string notificationTypeName,
                                 T data,
                                 CancellationToken cancellationToken = default);

        /// <summary>
        /// This overload takes a synchronous handler; the next one takes a Task-returning handler,
        /// and both default messageIds to null.
        /// </summary>
        Task SubscribeOnMessageAsync<T>(
            string notificationTypeName,
            Action<T> handler,
            IReadOnlyCollection<Guid> messageIds = default,
            CancellationToken cancellationToken = default);

        Task SubscribeOnMessageAsync<T>(
            string notificationTypeName,
            Func<T, Task> handler,
            IReadOnlyCollection<Guid> messageIds = default,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// No handler is passed here, so callers can only name the notification type and,
        /// optionally, the message ids.
        /// </summary>
        Task UnsubscribeOnMessageAsync(
            string notificationTypeName,
            IReadOnlyCollection<Guid> messageIds = default,
            CancellationToken cancellationToken = default);
    }
}
