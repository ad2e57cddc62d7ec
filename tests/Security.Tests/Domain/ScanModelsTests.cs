/*
 * Checks value equality, hashing and cloning of scan models. ScanProgress must compare by stage,
 * sub-stage and value. ScanQueueItem.Clone must copy every field. Black-box authentication and
 * proxy settings must compare by content and clone deeply enough that changing the clone leaves
 * the original untouched.
 */
using System;
using System.Collections.Generic;
using AI.Domain.Scan;
using AI.Domain.Scan.Enums;
using AI.Domain.ScanScheduler;
using AI.Domain.ScanSettings.BlackBox;
using AI.Enterprise.Contracts.ScanScheduler;
using Xunit;

namespace Security.Tests.Domain;

public class ScanModelsTests
{
    [Fact]
    public void ScanProgressEqualityFollowsStageSubStageAndValue()
    {
        var a = new ScanProgress(Stage.Initialize, "unpack", 10);

        Assert.True(a == new ScanProgress(Stage.Initialize, "unpack", 10));
        Assert.Equal(a.GetHashCode(), new ScanProgress(Stage.Initialize, "unpack", 10).GetHashCode());
        // The sub-stage is compared case-sensitively, so "Unpack" differs from "unpack".
        Assert.True(a != new ScanProgress(Stage.Initialize, "Unpack", 10));
        Assert.True(a != new ScanProgress(Stage.Initialize, "unpack", 11));
        // ScanProgress.Done equals a progress built from Stage.Done alone.
        Assert.Equal(new ScanProgress(Stage.Done), ScanProgress.Done);
        Assert.NotEqual(ScanProgress.Done, ScanProgress.Failed);
    }

    [Fact]
    public void QueueItemCloneCopiesEveryField()
    {
        var item = new ScanQueueItem
        {
            Id = 7,
            StatusType = default(ScanStatusType),
            AgentId = Guid.NewGuid(),
            ScanResultId = Guid.NewGuid(),
            BranchId = Guid.NewGuid(),
            QueuingDateTime = new DateTime(2024, 1, 2),
            FinishedDateTime = new DateTime(2024, 1, 3),
            UserId = Guid.NewGuid(),
            AccessTokenId = Guid.NewGuid(),
            AdditionalParameters = new[] { new KeyValuePair<string, string>("k", "v") }
        };

        var copy = (ScanQueueItem)item.Clone();

        Assert.NotSame(item, copy);
        // Assert.Equivalent compares members recursively, so the contents of AdditionalParameters
        // are checked too, not only the top-level fields.
        Assert.Equivalent(item, copy);
    }

    [Fact]
    public void BlackBoxSettingsCompareByValueAndCloneDeeply()
    {
        var auth = new BlackBoxAuthentication();
        auth.AuthItem.Domain = "site.test";
        // A jagged array with a null inner element, so both equality and cloning must cope with
        // null entries.
        auth.AuthItem.Credentials.CookiesArray = new[] { new[] { "a", "b" }, null };

        var clone = auth.Clone();

        Assert.NotSame(auth.AuthItem, clone.AuthItem);
        Assert.Equal(auth, clone);
        Assert.Equal(auth.GetHashCode(), clone.GetHashCode());
        // Changing an inner array element of the clone makes the two unequal. This shows the inner
        // arrays were copied, not shared.
        clone.AuthItem.Credentials.CookiesArray[0][1] = "c";
        Assert.NotEqual(auth, clone);

        var proxy = new BlackBoxProxySettings { Host = "proxy.test", Port = 3128, IsEnabled = true };
        Assert.Equal(proxy, proxy.Clone());
        Assert.Equal(proxy.GetHashCode(), proxy.Clone().GetHashCode());
        // Host is compared case-sensitively, so "PROXY.test" makes the settings unequal.
        Assert.NotEqual(proxy, new BlackBoxProxySettings { Host = "PROXY.test", Port = 3128, IsEnabled = true });
    }
}
