/*
 * Runs the same assertions on two mappers through an xUnit theory fed by Mappers. One is the
 * program's full mapper, the other is built from ProjectChangeHistoryRowMappingProfile alone. They
 * map a change-history row model to its entity and check that the initiator fills one of three
 * columns according to its type. They also check that mapping onto a stored row without an
 * initiator keeps those columns, and that mapping the entity back leaves the initiator unset.
 */
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.Model;
using AI.Enterprise.Contracts.Model.Initiator;
using AI.Enterprise.Mappings;
using AI.Enterprise.Mappings.Projects.SettingsFile;
using AutoMapper;
using Xunit;

namespace Security.Tests.Mappings;

public class ChangeHistoryProfileTests
{
    // The program's mapper uses ChangeHistory's profile for the rows (it is listed later); the
    // root profile makes the same maps and is checked in a mapper of its own.
    public static TheoryData<string> Mappers => new() { "program", "root" };

    /// <summary>
    /// Builds a fresh mapper per theory case.
    /// </summary>
    private static IMapper Mapper(string which) => which == "program"
        ? AiprojSettingsFileMapper.Create()
        : new MapperConfiguration(c => c.AddProfile<ProjectChangeHistoryRowMappingProfile>()).CreateMapper();

    [Theory]
    [MemberData(nameof(Mappers))]
    public void OnlyTheColumnOfTheInitiatorsTypeIsWritten(string which)
    {
        var mapper = Mapper(which);
        var tokenId = Guid.NewGuid();
        // Builds a row whose initiator has the given type and always the same id, so each column
        // can be compared against that id.
        ProjectChangeHistoryRowEntity Row(InitiatorType type) => mapper.Map<ProjectChangeHistoryRowEntity>(new ProjectChangeHistoryRowModel
        {
            Comment = "renamed", Initiator = new InitiatorModel { Type = type, Id = tokenId },
            Details = new Dictionary<string, ChangeHistoryDetailModel> { ["Name"] = new("Old", "New") },
        });

        var byToken = Row(InitiatorType.AccessToken);
        // An access-token initiator fills only AccessTokenId; the change details are copied entry
        // by entry.
        Assert.Equal((tokenId, null, false, "renamed", "New"), (byToken.AccessTokenId, byToken.UserId, byToken.InitiatorIsSystem, byToken.Comment, byToken.Details["Name"].NewValue));
        // A user initiator puts the same id into UserId instead.
        Assert.Equal((null, tokenId, false), (Row(InitiatorType.User).AccessTokenId, Row(InitiatorType.User).UserId, Row(InitiatorType.User).InitiatorIsSystem));
        // A system initiator sets only the flag, and both id columns stay null.
        Assert.Equal((null, null, true), (Row(InitiatorType.System).AccessTokenId, Row(InitiatorType.System).UserId, Row(InitiatorType.System).InitiatorIsSystem));

        // The stored row already names a user and the system flag, to see whether a model without
        // an initiator clears them.
        var stored = new ProjectChangeHistoryRowEntity { UserId = tokenId, InitiatorIsSystem = true };
        mapper.Map(new ProjectChangeHistoryRowModel { Comment = "x" }, stored);
        // Without an initiator the columns keep their values and only the comment changes.
        Assert.Equal((tokenId, true, "x"), (stored.UserId, stored.InitiatorIsSystem, stored.Comment));
        // The reverse map does not rebuild an initiator from the columns, even though UserId and
        // the system flag are set.
        Assert.Null(mapper.Map<ProjectChangeHistoryRowModel>(stored).Initiator);
    }
}
