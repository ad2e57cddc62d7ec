/*
 * Synchronous counterpart of the async state item. It keeps a notification type name, an Action
 * handler and the message ids gathered for it, and can register that handler untraced on a SignalR
 * client.
 */
using System;
using System.Collections.Generic;
using AI.Enterprise.Notifications.Client.Interfaces;
using SignalR.Client;

namespace AI.Enterprise.Notifications.Client.SubscriptionState
{
    internal class SubscriptionStateItem<T> : ISubscriptionStateItem
    {
        public SubscriptionStateItem(string notificationTypeName, Action<T> handler)
        {
            NotificationTypeName = notificationTypeName;
            Handler = handler;
            Ids = new HashSet<Guid>();
        }

        public Action<T> Handler { get; }

        public HashSet<Guid> Ids { get; set; }

        public string NotificationTypeName { get; set; }

        public void SubscribeOnClient(SignalRClient client)
        {
            client.On(NotificationTypeName, Handler);
        }
    }
}
