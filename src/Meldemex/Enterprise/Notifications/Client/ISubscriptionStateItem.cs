/*
 * Common shape of a stored subscription, letting the keeper hold sync and async items in one
 * dictionary.
 */
using System;
using System.Collections.Generic;
using SignalR.Client;

namespace MELDEMEX.Enterprise.Notifications.Client
{
    internal interface ISubscriptionStateItem
    {
        HashSet<Guid> Ids { get; set; }
        string NotificationTypeName { get; set; }

        void SubscribeOnClient(SignalRClient client);
    }
}
