/*
 * Holds at most one saved subscription per notification type name. It merges message ids from
 * repeated subscribes and removes ids on unsubscribe. Each method here takes the Sync lock around
 * the dictionary and its id sets, so concurrent subscribe and unsubscribe calls on this keeper do
 * not interleave.
 */
using System;
using System.Collections.Generic;
using AI.Enterprise.Notifications.Client.Interfaces;
using AI.Enterprise.Notifications.Messages;

namespace AI.Enterprise.Notifications.Client.SubscriptionState
{
    internal class SubscriptionStateKeeper
    {
        /// <summary>
        /// Keyed by notification type name. The first handler saved for a type stays, and later
        /// saves only add ids.
        /// </summary>
        internal readonly Dictionary<string, ISubscriptionStateItem> Subscriptions = new Dictionary<string, ISubscriptionStateItem>();
        internal readonly object Sync = new object();

        internal void DeleteAllSubscriptions()
        {
            lock (Sync)
            {
                Subscriptions.Clear();
            }
        }

        /// <summary>
        /// Without ids the whole subscription of the type goes; with ids only those ids go, and the
        /// subscription with them once it has no ids left.
        /// </summary>
        internal void RemoveSubscription(string notificationTypeName, IReadOnlyCollection<Guid> messageIds)
        {
            lock (Sync)
            {
                if (!Subscriptions.TryGetValue(notificationTypeName, out var stateItem))
                {
                    return;
                }
                // Example: with saved ids {a, b}, removing {a} leaves {b} and the entry stays;
                // removing {b} next empties the set and deletes the entry. An entry saved without
                // ids has an empty set, so any non-null removal deletes it.
                if (messageIds != null)
                {
                    stateItem.Ids.ExceptWith(messageIds);
                }
                if (messageIds == null || stateItem.Ids.Count == 0)
                {
                    Subscriptions.Remove(notificationTypeName);
                }
            }
        }


        internal void SaveSubscription<T>(SubscriptionOnNotification subscription, Func<T, System.Threading.Tasks.Task> handler)
        {
            // A null subscription is ignored without an error.
            if (subscription is null)
            {
                return;
            }
            lock (Sync)
            {
                // The first subscription of a type fixes the item kind and handler. A later call
                // with another handler, sync or async, only adds its ids.
                if (!Subscriptions.TryGetValue(subscription.NotificationTypeName, out var stateItem))
                {
                    stateItem = new AsyncSubscriptionStateItem<T>(subscription.NotificationTypeName, handler);
                    Subscriptions.Add(subscription.NotificationTypeName, stateItem);
                }
                // Null ids add nothing, and the item keeps whatever ids it already has.
                if (subscription.Ids != null)
                {
                    stateItem.Ids.UnionWith(subscription.Ids);
                }
            }
        }

        internal void SaveSubscription<T>(SubscriptionOnNotification subscription, Action<T> handler)
        {
            if (subscription is null)
            {
                return;
            }
            lock (Sync)
            {
                // Same merge as the async overload, but a new entry stores a synchronous item.
                if (!Subscriptions.TryGetValue(subscription.NotificationTypeName, out var stateItem))
                {
                    stateItem = new SubscriptionStateItem<T>(subscription.NotificationTypeName, handler);
                    Subscriptions.Add(subscription.NotificationTypeName, stateItem);
                }
                if (subscription.Ids != null)
                {
                    stateItem.Ids.UnionWith(subscription.Ids);
                }
            }
        }
    }
}
