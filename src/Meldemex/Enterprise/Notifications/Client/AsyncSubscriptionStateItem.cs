/*
 * Holds one asynchronous subscription for a notification type: a Task-returning handler, the
 * message ids collected for it, and a way to register that handler on a SignalR client under the
 * type name.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SignalR.Client;

namespace MELDEMEX.Enterprise.Notifications.Client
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
            // The name is read at call time, so changing NotificationTypeName after a call only
            // affects later registrations.
            client.On<T>(NotificationTypeName, Handler);
        }
    }
}
