/*
 * Records subscriptions in a dictionary keyed by notification type name, with one state item per
 * name. Each save either creates an item for a new name or merges ids into the existing one, and
 * saves and clearing all lock the same Sync object. The stored items can later register their
 * handlers on a SignalR client through SubscribeOnClient.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MELDEMEX.Enterprise.Contracts;

namespace MELDEMEX.Enterprise.Notifications.Client
{
    internal class SubscriptionStateKeeper
    {
        internal readonly Dictionary<string, ISubscriptionStateItem> Subscriptions =
            new Dictionary<string, ISubscriptionStateItem>();

        /// <summary>
        /// Within this class, every access to Subscriptions happens under this lock.
        /// </summary>
        internal readonly object Sync = new object();

        internal void DeleteAllSubscriptions()
        {
            lock (Sync)
            {
                Subscriptions.Clear();
            }
        }

        internal void SaveSubscription<T>(SubscriptionOnNotification subscription, Func<T, Task> handler)
        {
            // A null subscription is ignored without error.
            if (subscription == null)
            {
                return;
            }

            lock (Sync)
            {
                // If the name is already stored, the existing item and its handler stay; the
                // handler passed now is dropped, even if its type differs.
                if (!Subscriptions.TryGetValue(subscription.NotificationTypeName, out var _))
                {
                    Subscriptions.Add(subscription.NotificationTypeName, new AsyncSubscriptionStateItem<T>(
                                          subscription.NotificationTypeName,
                                          handler));
                }

                // Null Ids leave the set unchanged; otherwise ids merge, so saving {a,b} then
                // {b,c} leaves {a,b,c}.
                if (subscription.Ids != null)
                {
                    Subscriptions[subscription.NotificationTypeName].Ids.UnionWith(subscription.Ids);
                }
            }
        }

        internal void SaveSubscription<T>(SubscriptionOnNotification subscription, Action<T> handler)
        {
            if (subscription == null)
            {
                return;
            }

            lock (Sync)
            {
                // Same as the async overload, except that a new name gets a synchronous state
                // item.
                if (!Subscriptions.TryGetValue(subscription.NotificationTypeName, out var _))
                {
                    Subscriptions.Add(subscription.NotificationTypeName,
                                      new SubscriptionStateItem<T>(subscription.NotificationTypeName,
                                                                   handler));
                }

                if (subscription.Ids != null)
                {
                    Subscriptions[subscription.NotificationTypeName].Ids.UnionWith(subscription.Ids);
                }
            }
        }
    }
}
