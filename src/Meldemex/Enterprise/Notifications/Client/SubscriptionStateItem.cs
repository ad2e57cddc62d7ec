/*
 * Synchronous counterpart of the async state item: keeps an Action<T> handler with its type name
 * and ids, and registers it on a SignalR client.
 */
using System;
using System.Collections.Generic;
using SignalR.Client;

namespace MELDEMEX.Enterprise.Notifications.Client
{
    internal class SubscriptionStateItem<T> : ISubscriptionStateItem
    {
        public SubscriptionStateItem(string notificationTypeName, Action<T> handler)
        {
            NotificationTypeName = notificationTypeName;
            Handler = handler;
            // Ids starts empty so the keeper can merge ids into it with UnionWith without a null
            // check.
            Ids = new HashSet<Guid>();
        }

        public Action<T> Handler { get; }

        public HashSet<Guid> Ids { get; set; }
        public string NotificationTypeName { get; set; }

        public void SubscribeOnClient(SignalRClient client)
        {
            client.On<T>(NotificationTypeName, Handler);
        }
    }
}
