/*
 * Broadcast message naming one or more change history entries of a project. Both convenience
 * constructors funnel into the serialization constructor, so every instance ends with a message
 * id, the id list and the project id.
 */
using System;
using System.Collections.Generic;

using AI.Enterprise.Notifications.Messages.Common;

using MessagePack;

using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.ChangeHistory;

[MessagePackObject]
public sealed class ProjectChangeHistoryMessage : BroadcastMessage
{
    /// <summary>
    /// This long is a change history id, not the message id; it is wrapped in a one-element array.
    /// </summary>
    public ProjectChangeHistoryMessage(
        long id,
        Guid projectId)
        : this(
            new[] { id },
            projectId)
    {
    }

    public ProjectChangeHistoryMessage(
        IReadOnlyCollection<long> changeHistoryIds,
        Guid projectId)
        : this(
            Guid.NewGuid(),
            changeHistoryIds,
            projectId)
    {
    }

    [JsonConstructor]
    [SerializationConstructor]
    public ProjectChangeHistoryMessage(
        Guid id,
        IReadOnlyCollection<long> changeHistoryIds,
        Guid projectId)
        : base(id)
    {
        // The collection reference is stored as passed in, not copied.
        ChangeHistoryIds = changeHistoryIds;
        ProjectId = projectId;
    }

    [Key(1)]
    public IReadOnlyCollection<long> ChangeHistoryIds { get; }

    [Key(2)]
    public Guid ProjectId { get; }
}
