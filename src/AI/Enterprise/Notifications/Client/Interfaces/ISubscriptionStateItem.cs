/*
 * Stored subscription for one notification type: its message ids and re-registration of its
 * handler on a client.
 */
using System;
using System.Collections.Generic;
using SignalR.Client;

namespace AI.Enterprise.Notifications.Client.Interfaces
{
    internal interface ISubscriptionStateItem
    {
        HashSet<Guid> Ids { get; set; }

        string NotificationTypeName { get; set; }

        void SubscribeOnClient(SignalRClient client);
    }
}
