/*
 * Checks that notification messages survive the two serializers used to send them. A scan progress
 * message goes through the MessagePack options of the SignalR hub protocol. A set of message types
 * goes through Newtonsoft JSON, built back by their constructors. A further test pins the
 * notification key derived from each role message's type name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AI.Domain.Scan.Enums;
using AI.Enterprise.Contracts;
using AI.Enterprise.Models.Permission;
using AI.Enterprise.Models.ScanResult;
using AI.Enterprise.Notifications.Messages;
using AI.Enterprise.Notifications.Messages.Common;
using AI.Enterprise.Notifications.Messages.Issue;
using AI.Enterprise.Notifications.Messages.Permission;
using AI.Enterprise.Notifications.Messages.PmRuleVulnType;
using AI.Enterprise.Notifications.Messages.Report;
using AI.Enterprise.Notifications.Messages.Role;
using AI.Enterprise.Notifications.Messages.Scan;
using AI.Enterprise.Notifications.Messages.ScanScheduler;
using MessagePack;
using Microsoft.AspNetCore.SignalR;
using Newtonsoft.Json;
using Xunit;
using Queue = AI.Enterprise.Contracts.Report.Queue;

namespace Security.Tests.Notifications;

public class NotificationMessagesTests
{
    /// <summary>
    /// Builds a fresh message on each call; the progress and statistic values are distinct, so a
    /// mix-up would be visible after the round trip.
    /// </summary>
    private static ScanProgressMessage NewProgressMessage() => new(Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid(),
        new ScanProgressModel { Stage = Stage.Scanning, SubStage = "taint", Value = 42 },
        new ScanStatisticModel { High = 3, Total = 7 });

    [Fact]
    public void ScanProgressMessageRoundTripsThroughTheHubsMessagePackWithIdAtKeyZero()
    {
        var message = NewProgressMessage();
        // These are the options the SignalR MessagePack hub protocol uses, so the bytes match what
        // the hub sends.
        var options = new MessagePackHubProtocolOptions().SerializerOptions;

        var bytes = MessagePackSerializer.Serialize(message, options);
        var copy = MessagePackSerializer.Deserialize<ScanProgressMessage>(bytes, options);

        // The message is written as an array, not a map, so the key order is part of the wire
        // format. The JSON view pins `Id` at key 0, followed by the agent, project, branch and
        // scan result ids.
        Assert.StartsWith($"[\"{message.Id}\",\"{message.AgentId}\",\"{message.ProjectId}\",\"{message.BranchId}\",\"{message.ScanResultId}\",",
            MessagePackSerializer.ConvertToJson(bytes, options));
        Assert.Equal(message.Id, copy.Id);
        Assert.Equal(message.ScanResultId, copy.ScanResultId);
        Assert.Equal(Stage.Scanning, copy.Progress.Stage);
        Assert.Equal("taint", copy.Progress.SubStage);
        Assert.Equal(42, copy.Progress.Value);
        Assert.Equal(3, copy.Statistic.High);
        Assert.Equal(7, copy.Statistic.Total);
    }

    [Fact]
    public void EachRoleMessageHasItsOwnNotificationKey()
    {
        // Each role message maps to its type name without the "Message" suffix, and no two share a
        // key.
        Assert.Equal(new[] { "RoleCreated", "RoleUpdated", "RoleDeleted" },
            new[] { nameof(RoleCreatedMessage), nameof(RoleUpdatedMessage), nameof(RoleDeletedMessage) }.Select(MessageTypesExtensions.GetNotificationKey));
    }

    /// <summary>
    /// Both report message families are covered, the one with three ids and the queue one with two,
    /// since they share class names.
    /// </summary>
    public static IEnumerable<object[]> Messages() => new[]
    {
        new object[] { NewProgressMessage() },
        new object[] { new MembersPermissionChangeMessage(Guid.NewGuid(), new[] { new UserPermissionActionModel() }, default) },
        new object[] { new StopAgentMessage(Guid.NewGuid()) },
        new object[] { new PmRuleVulnTypeCreatedMessage(Guid.NewGuid()) },
        new object[] { new ReportGenerateProgressMessage(Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid(), "tables", 0.5f) },
        new object[] { new ReportGenerateErrorMessage(Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid(), "no template") },
        new object[] { new Queue.ReportGenerateProgressMessage(Guid.NewGuid(), Guid.NewGuid(), "tables", 0.5f) },
        new object[] { new Queue.ReportGenerateErrorMessage(Guid.NewGuid(), Guid.NewGuid(), "no template") },
        new object[] { new IssuesUpdatedMessage(Guid.NewGuid(), Guid.NewGuid(), new[] { new IssueUpdatedInfo(true, default, null, null, Guid.NewGuid(), "hash") }) },
    };

    [Theory]
    [MemberData(nameof(Messages))]
    public void MessageRoundTripsThroughJsonByItsConstructor(MessageBase message)
    {
        var json = JsonConvert.SerializeObject(message);

        // JSON holds no type names, so the concrete type is passed in to choose the constructor to
        // use.
        var copy = (MessageBase)JsonConvert.DeserializeObject(json, message.GetType());

        // Comparing the re-serialized JSON, rather than the objects, fails on any property the
        // constructor does not restore.
        Assert.Equal(json, JsonConvert.SerializeObject(copy));
    }
}
