/*
 * Runs NotificationsClient against real SignalR servers: a small in-process hub, and an
 * EnterpriseServer started on a free port. The client connects with a token from an ITokenProvider
 * and subscribes to notification names. The server side then pushes messages, and the test waits
 * on semaphores until handlers run. TestHub's middleware records each bearer token and the client
 * id header, and answers 401 to any token but "good". NotificationsHub records subscriptions and
 * moves connections in and out of groups named after the notification type, and TestHub.SendAsync
 * sends to those groups. TestTokenProvider switches to "good" only on a forced refresh, so a test
 * can tell when the client forced one.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AI.Domain.Scan.Enums;
using AI.Enterprise.API.Client.Authorization;
using AI.Enterprise.Contracts;
using AI.Enterprise.Notifications.Client;
using AI.Enterprise.Notifications.Messages;
using AI.Enterprise.Notifications.Messages.Scan;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;
using TokenReader = AI.Enterprise.Security.Jwt.TokenReader;
using NotificationNames = AI.Enterprise.Notifications.Messages.NotificationsConstants;

namespace Security.Tests.Notifications;

public class NotificationsClientTests
{
    /// <summary>
    /// Upper bound for each semaphore wait. A missed message makes WaitAsync return false and fail
    /// the assertion instead of hanging the test.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    /// <summary>
    /// Runs with and without the JSON formatter. The hub registers both the MessagePack and
    /// Newtonsoft JSON protocols, so either choice can connect.
    /// </summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public async Task ClientReceivesTheEventsItSubscribedToUntilItUnsubscribes(bool useJsonFormatter)
    {
        await using var hub = await TestHub.StartAsync();
        // The token starts as "good", so the first connect passes the middleware without a
        // refresh.
        var tokens = new TestTokenProvider("good");
        await using var client = new NotificationsClient(tokens, NullLogger.Instance, "agent-1", new ConnectionParams(hub.Address),
            _ => Task.CompletedTask, useJsonFormatter: useJsonFormatter);
        var progress = new ConcurrentQueue<ScanProgressMessage>();
        var completed = new SemaphoreSlim(0);
        var scanResultId = Guid.NewGuid();

        await client.ConnectAsync();
        // The progress subscription is filtered by scanResultId, and the hub records that id list.
        await client.SubscribeOnMessageAsync<ScanProgressMessage>(NotificationNames.ScanProgressNotificationName,
            message => progress.Enqueue(message), new[] { scanResultId });
        await client.SubscribeOnMessageAsync<ScanCompletedMessage>(NotificationNames.ScanCompletedNotificationName,
            _ => { completed.Release(); return Task.CompletedTask; });

        var sent = new ScanProgressMessage(Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid(), scanResultId,
            new ScanProgressModel { Stage = Stage.Scanning, Value = 40 }, null);
        await hub.SendAsync(NotificationNames.ScanProgressNotificationName, sent);
        // Only the completed handler releases the semaphore, so waiting for it marks the point
        // where the progress message sent earlier on the same connection is expected to have
        // arrived.
        await hub.SendAsync(NotificationNames.ScanCompletedNotificationName, NewCompleted(scanResultId));
        Assert.True(await completed.WaitAsync(Wait));

        var received = Assert.Single(progress);
        Assert.Equal(sent.Id, received.Id);
        Assert.Equal(scanResultId, received.ScanResultId);
        Assert.Equal(Stage.Scanning, received.Progress.Stage);
        Assert.Equal(40, received.Progress.Value);
        // The hub must have seen exactly one progress subscription, carrying exactly the one scan
        // id.
        var subscription = Assert.Single(hub.Subscriptions, s => s.NotificationTypeName == NotificationNames.ScanProgressNotificationName);
        Assert.Equal(scanResultId, Assert.Single(subscription.Ids));
        // The client id header sent on connect must equal the id given to the constructor.
        Assert.Equal("agent-1", hub.ClientId);

        // Unsubscribing takes the connection out of the progress group, so the next progress send
        // reaches nobody. The completed message still arrives and again marks when to check.
        await client.UnsubscribeOnMessageAsync(NotificationNames.ScanProgressNotificationName);
        await hub.SendAsync(NotificationNames.ScanProgressNotificationName, sent);
        await hub.SendAsync(NotificationNames.ScanCompletedNotificationName, NewCompleted(scanResultId));
        Assert.True(await completed.WaitAsync(Wait));

        // The count stays at one, proving the second progress message was not delivered.
        Assert.Single(progress);
        await client.DisconnectAsync();
        Assert.False(client.IsConnected);
    }

    [Fact]
    public async Task RefusedTokenAndNeedRefreshTokenForceATokenRefresh()
    {
        await using var hub = await TestHub.StartAsync();
        // "stale" is refused with 401, so connecting can only succeed after a forced refresh swaps
        // in "good".
        var tokens = new TestTokenProvider("stale");
        await using var client = new NotificationsClient(tokens, NullLogger.Instance, "agent-1", new ConnectionParams(hub.Address, TimeSpan.FromMilliseconds(50), 2),
            _ => Task.CompletedTask);

        await client.ConnectAsync();

        // Exactly one forced refresh happened, and the hub saw "stale" before "good".
        Assert.True(client.IsConnected);
        Assert.Equal(1, tokens.ForcedRefreshes);
        Assert.Equal(new[] { "stale", "good" }, hub.TokensSeen.Distinct());

        // This name goes to the "all" group, which every connection joins, so no subscription is
        // needed.
        await hub.SendAsync(NotificationNames.NeedRefreshTokenNotificationName);

        // The first wait uses up the release left by the refresh during connect. The second waits
        // for the refresh caused by the notification, which brings the count to two.
        Assert.True(await tokens.ForcedRefresh.WaitAsync(Wait));
        Assert.True(await tokens.ForcedRefresh.WaitAsync(Wait));
        Assert.Equal(2, tokens.ForcedRefreshes);
    }

    [Fact]
    public async Task StandInHubKeepsTheScansLeftSubscribedAndDisposalIsQuiet()
    {
        // Port 0 makes the server pick a free port. The token given here is the one the provider
        // below presents.
        await using var server = EnterpriseServer.Program.Build(new[] { "--Port", "0", "--Tokens", "agent-token" });
        await server.StartAsync();
        var url = server.Urls.First() + "/";
        var tokens = new TokenProviderByAccessToken(new TokenReader(), NullLogger.Instance, url, "agent-token");
        // A token is fetched before the client is created and connects.
        await tokens.RefreshTokenAsync();
        var client = new NotificationsClient(tokens, NullLogger.Instance, "agent-1", new ConnectionParams(url), _ => Task.CompletedTask);
        var completed = new ConcurrentQueue<Guid>();
        var arrived = new SemaphoreSlim(0);
        var (first, second) = (Guid.NewGuid(), Guid.NewGuid());

        await client.ConnectAsync();
        // Two subscriptions to the same notification name, each filtered by a different scan id.
        foreach (var id in new[] { first, second })
        {
            await client.SubscribeOnMessageAsync<ScanCompletedMessage>(NotificationNames.ScanCompletedNotificationName,
                message => { completed.Enqueue(message.ScanResultId); arrived.Release(); }, new[] { id });
        }
        // Only the first scan id is unsubscribed, and the second must still be delivered.
        await client.UnsubscribeOnMessageAsync(NotificationNames.ScanCompletedNotificationName, new[] { first });
        var notifier = server.Services.GetRequiredService<EnterpriseServer.Notifier>();
        // Each message is sent together with its own scan id.
        await notifier.SendAsync(NotificationNames.ScanCompletedNotificationName, NewCompleted(first), first);
        await notifier.SendAsync(NotificationNames.ScanCompletedNotificationName, NewCompleted(second), second);

        // One arrival is awaited. The first message received must be for the second scan, although
        // the first scan's message was sent earlier.
        Assert.True(await arrived.WaitAsync(Wait));
        Assert.Equal(second, completed.First());
        // Disposal is explicit rather than through await using, and it must complete without
        // throwing.
        await client.DisposeAsync();
        await tokens.DisposeAsync();
    }

    /// <summary>
    /// Builds a completed message for the given scan, with fresh values for the other three ids and
    /// Stage.Done.
    /// </summary>
    private static ScanCompletedMessage NewCompleted(Guid scanResultId) =>
        new(Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid(), scanResultId, Stage.Done);

    /// <summary>
    /// The notifications hub of the test, on 127.0.0.1: "Bearer good" is let in, any other token gets
    /// 401; a subscription puts the connection in the group of its notification type.
    /// </summary>
    private sealed class TestHub : IAsyncDisposable
    {
        /// <summary>
        /// Assigned in StartAsync once the builder has built the app. SendAsync and DisposeAsync
        /// use it.
        /// </summary>
        private WebApplication _app;

        public string Address { get; private set; }

        public ConcurrentQueue<SubscriptionOnNotification> Subscriptions { get; } = new();

        public ConcurrentQueue<string> TokensSeen { get; } = new();

        /// <summary>
        /// Written by the middleware on every accepted request, so it holds the header of the last
        /// one.
        /// </summary>
        public string ClientId { get; set; }

        public static async Task<TestHub> StartAsync()
        {
            var hub = new TestHub();
            // Slim builder on loopback, with port 0 so the system picks a free port. Logging is
            // cleared to keep test output quiet.
            var builder = WebApplication.CreateSlimBuilder();
            builder.WebHost.UseUrls("http://127.0.0.1:0");
            builder.Logging.ClearProviders();
            // Registering this instance as a singleton hands the same TestHub to every
            // NotificationsHub through its constructor, so recorded state is shared.
            builder.Services.AddSingleton(hub);
            builder.Services.AddSignalR().AddMessagePackProtocol().AddNewtonsoftJsonProtocol();
            hub._app = builder.Build();
            // The middleware is added before MapHub, so every hub request passes the token check.
            // The token is the Authorization header with "Bearer " removed.
            hub._app.Use(async (context, next) =>
            {
                var token = context.Request.Headers.Authorization.ToString().Replace("Bearer ", "");
                hub.TokensSeen.Enqueue(token);
                if (token != "good")
                {
                    context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                    return;
                }
                // The client id is taken only from requests that passed the token check.
                hub.ClientId = context.Request.Headers[NotificationNames.ClientIdHeaderName];
                await next();
            });
            hub._app.MapHub<NotificationsHub>("/notifyApi/notifications");
            await hub._app.StartAsync();
            // Urls is read after StartAsync, because only then does it show the port actually
            // bound. A slash is appended to form the client's base address.
            hub.Address = hub._app.Urls.First() + "/";
            return hub;
        }

        /// <summary>
        /// NeedRefreshToken is sent to the "all" group. Every other name goes to the group of the
        /// same name, so only connections subscribed to it receive it.
        /// </summary>
        public Task SendAsync(string method, params object[] args) =>
            _app.Services.GetRequiredService<IHubContext<NotificationsHub>>().Clients.Group(method == NotificationNames.NeedRefreshTokenNotificationName ? "all" : method)
                .SendCoreAsync(method, args);

        public async ValueTask DisposeAsync() => await _app.DisposeAsync();
    }

    private sealed class NotificationsHub(TestHub state) : Hub
    {
        /// <summary>
        /// Every connection joins "all" on connect, so broadcasts reach it without any
        /// subscription.
        /// </summary>
        public override Task OnConnectedAsync() => Groups.AddToGroupAsync(Context.ConnectionId, "all");

        /// <summary>
        /// Records the subscription, ids included, and adds the connection to the group for its
        /// name. The ids play no part in delivery.
        /// </summary>
        public Task SubscribeOnNotification(SubscriptionOnNotification subscription)
        {
            state.Subscriptions.Enqueue(subscription);
            return Groups.AddToGroupAsync(Context.ConnectionId, subscription.NotificationTypeName);
        }

        /// <summary>
        /// Only the name is used, so unsubscribing drops the connection from the whole notification
        /// type, whatever ids were sent.
        /// </summary>
        public Task UnsubscribeOnNotification(SubscriptionOnNotification subscription) =>
            Groups.RemoveFromGroupAsync(Context.ConnectionId, subscription.NotificationTypeName);
    }

    /// <summary>
    /// Hands out its current token; a forced refresh replaces it with "good".
    /// </summary>
    private sealed class TestTokenProvider(string token) : ITokenProvider
    {
        /// <summary>
        /// Updated with Interlocked, so refreshes called concurrently are each counted.
        /// </summary>
        private int _forcedRefreshes;

        /// <summary>
        /// Released once per forced refresh, so a test can await each one.
        /// </summary>
        public SemaphoreSlim ForcedRefresh { get; } = new(0);

        public int ForcedRefreshes => _forcedRefreshes;

        public Guid CurrentSubject { get; } = Guid.NewGuid();

        public string CurrentToken { get; private set; } = token;

        public string RefreshToken => null;

        public Func<Exception, Task> ErrorHandler { get; set; }

        public Func<Task<bool>> ProxyRequiredErrorHandler { get; set; }

        public Func<Task> DisposeHandler { get; set; }

        /// <summary>
        /// A refresh that isn't forced changes nothing, so a "stale" token stays stale until the
        /// client forces a refresh.
        /// </summary>
        public Task RefreshTokenAsync(bool force = false, CancellationToken cancellationToken = default)
        {
            if (force)
            {
                CurrentToken = "good";
                Interlocked.Increment(ref _forcedRefreshes);
                ForcedRefresh.Release();
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// The token counts as valid only when it is "good".
        /// </summary>
        public Task<bool> IsValidAsync(CancellationToken cancellationToken) => Task.FromResult(CurrentToken == "good");

        public ValueTask DisposeAsync() => ValueTask.CompletedTask;
    }
}
