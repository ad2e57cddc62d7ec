using AI.Enterprise.Contracts.SettingsProvider;

namespace AI.Domain.SettingsProvider;

/// <summary>
/// The message queue section of a service's configuration: the queue's host, port and account.
/// </summary>
public class MessageQueueSettings : QueueSettings
{
}
