/*
 * Saved record of an async subscription: its type name, its handler and the accumulated message
 * ids, which SubscriptionStateKeeper merges and trims. SubscribeOnClient registers the raw handler
 * directly, without the tracing wrapper that NotificationsClient uses.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AI.Enterprise.Notifications.Client.Interfaces;
using SignalR.Client;

namespace AI.Enterprise.Notifications.Client.SubscriptionState
{
    internal class AsyncSubscriptionStateItem<T> : ISubscriptionStateItem
    {
        public AsyncSubscriptionStateItem(string notificationTypeName, Func<T, Task> handler)
        {
            NotificationTypeName = notificationTypeName;
            Handler = handler;
            Ids = new HashSet<Guid>();
        }

        public Func<T, Task> Handler { get; }

        public HashSet<Guid> Ids { get; set; }

        public string NotificationTypeName { get; set; }

        public string MethodName { get; }

        public void SubscribeOnClient(SignalRClient client)
        {
            client.On(NotificationTypeName, Handler);
        }
    }
}
