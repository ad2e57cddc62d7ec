// The notifications hub of the Enterprise server stand-in (see Program.cs), at
// /notifyApi/notifications, MessagePack or JSON as the client asks. A client subscribes to an event
// name (SubscribeOnNotification) with ids or without; it then gets each event of that name whose
// project, branch or scan result id is among its ids, or every one when it gave none. A subscribe
// adds its ids; an unsubscribe with ids removes those, one without ids the whole subscription.
using System.Collections.Concurrent;
using AI.Enterprise.Notifications.Messages;
using Microsoft.AspNetCore.SignalR;

namespace EnterpriseServer;

public sealed class NotificationsHub(Notifier notifier) : Hub
{
    public Task SubscribeOnNotification(SubscriptionOnNotification subscription)
    {
        notifier.Subscribe(Context.ConnectionId, subscription.NotificationTypeName, subscription.Ids);
        return Task.CompletedTask;
    }

    public Task UnsubscribeOnNotification(SubscriptionOnNotification subscription)
    {
        notifier.Unsubscribe(Context.ConnectionId, subscription.NotificationTypeName, subscription.Ids);
        return Task.CompletedTask;
    }

    public override Task OnDisconnectedAsync(Exception exception)
    {
        notifier.Unsubscribe(Context.ConnectionId, null);
        return base.OnDisconnectedAsync(exception);
    }
}

public sealed class Notifier(IHubContext<NotificationsHub> hub)
{
    private readonly ConcurrentDictionary<(string Connection, string Name), IReadOnlyCollection<Guid>> _subscriptions = new();

    public void Subscribe(string connection, string name, IReadOnlyCollection<Guid> ids) =>
        _subscriptions.AddOrUpdate((connection, name), _ => ids ?? Array.Empty<Guid>(),
            (_, old) => old.Count == 0 || ids is not { Count: > 0 } ? Array.Empty<Guid>() : old.Union(ids).ToArray());

    /// <summary>
    /// A null name drops every subscription of the connection. Ids are taken out of a subscription
    /// to ids, which goes when none are left; a subscription to every event keeps it.
    /// </summary>
    public void Unsubscribe(string connection, string name, IReadOnlyCollection<Guid> ids = null)
    {
        foreach (var key in _subscriptions.Keys.Where(x => x.Connection == connection && (name == null || x.Name == name)))
        {
            if (ids is { Count: > 0 } && _subscriptions.TryGetValue(key, out var old) && (old.Count == 0 || old.Except(ids).Any()))
            {
                _subscriptions[key] = old.Count == 0 ? old : old.Except(ids).ToArray();
                continue;
            }
            _subscriptions.TryRemove(key, out _);
        }
    }

    public Task SendAsync(string name, object message, params Guid[] ids) =>
        Task.WhenAll(_subscriptions
            .Where(x => x.Key.Name == name && (x.Value.Count == 0 || x.Value.Any(ids.Contains)))
            .Select(x => hub.Clients.Client(x.Key.Connection).SendAsync(name, message)));
}
