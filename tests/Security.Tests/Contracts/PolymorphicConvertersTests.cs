/*
 * Round-trips polymorphic models through Newtonsoft.Json and MessagePack. It checks that a
 * discriminator property (error type, tracker type or issue type) decides which concrete class
 * comes back, and that unknown or unsupported discriminators fail. SettingsScope is checked
 * separately: its dictionary of untyped values must still yield typed properties after both
 * formats.
 */
using System;
using System.Collections.Generic;
using AI.Domain.IssueTracker;
using AI.Enterprise.Contracts.SettingsProvider;
using AI.Enterprise.Models.IssueDescription;
using AI.Enterprise.Models.IssueTracker.Link;
using AI.Enterprise.Models.Scan.Error;
using AI.Enterprise.Models.Scan.Error.ErrorBaseModels;
using MessagePack;
using Messages.DataContracts.Description.DescriptionValue;
using Messages.DataContracts.Enums;
using Newtonsoft.Json;
using Xunit;

namespace Security.Tests.Contracts;

public class PolymorphicConvertersTests
{
    [Fact]
    public void ScanErrorBodyIsReadAsTheTypeItsErrorTypeNames()
    {
        // Message contains a NUL character, and Error is the body whose type ErrorType names.
        var error = new ScanErrorModel
        {
            Id = Guid.NewGuid(),
            ErrorType = "SyntaxError",
            Message = "bad\0token",
            Error = new SyntaxErrorModel { Line = 3, Column = 14, ExpectedValue = ";" }
        };

        var json = JsonConvert.SerializeObject(error);
        var copy = JsonConvert.DeserializeObject<ScanErrorModel>(json);

        // The NUL is stripped on writing rather than escaped, so the copy reads "badtoken".
        Assert.DoesNotContain("\\u0000", json);
        Assert.Equal(error.Id, copy.Id);
        Assert.Equal("badtoken", copy.Message);
        var body = Assert.IsType<SyntaxErrorModel>(copy.Error);
        Assert.Equal(14, body.Column);
        // An errorType with no matching model fails instead of yielding a bare base object.
        Assert.Throws<JsonSerializationException>(() => JsonConvert.DeserializeObject<ScanErrorModel>("{\"errorType\":\"Nonsense\",\"error\":{}}"));
    }

    [Fact]
    public void TicketLinkIsReadAsTheModelOfItsTracker()
    {
        // The tracker name given as text selects TfsTicketLinkModel.
        var link = JsonConvert.DeserializeObject<BaseTicketLinkModel>("{\"trackerType\":\"Tfs\"}");

        Assert.IsType<TfsTicketLinkModel>(link);
        // On writing, the tracker type comes out as the number 1, not as the name that was read.
        Assert.Contains("\"trackerType\":1", JsonConvert.SerializeObject(link));
        // JSON null yields null rather than an empty model.
        Assert.Null(JsonConvert.DeserializeObject<BaseTicketLinkModel>("null"));
    }

    [Fact]
    public void IssueDescriptionRoundTripsThroughItsBaseType()
    {
        IssueDescriptionModelBase description = new IssueDescriptionModel
        {
            Identity = "sql-injection",
            IssueType = IssueType.WhiteBox,
            Header = "SQL Injection",
            DescriptionText = "Query built from input"
        };

        // Both copies go through the base type, so the discriminator alone restores
        // IssueDescriptionModel.
        var fromJson = JsonConvert.DeserializeObject<IssueDescriptionModelBase>(JsonConvert.SerializeObject(description));
        var fromMessagePack = MessagePackSerializer.Deserialize<IssueDescriptionModelBase>(MessagePackSerializer.Serialize(description));

        foreach (var copy in new[] { fromJson, fromMessagePack })
        {
            var model = Assert.IsType<IssueDescriptionModel>(copy);
            Assert.Equal("sql-injection", model.Identity);
            Assert.Equal("Query built from input", model.DescriptionText);
        }

        IssueDescriptionModelBase fingerprint = new FingerprintIssueDescriptionModel
        {
            Identity = "log4j",
            IssueType = IssueType.SourceFingerprint,
            DescriptionValue = new FingerprintDescriptionValue("Log4Shell", "Remote code execution", "<p>RCE</p>", "**RCE**", "Upgrade")
        };
        // The nested FingerprintDescriptionValue survives MessagePack. Header, Html, Markdown and
        // Recommendation are compared field by field.
        var value = Assert.IsType<FingerprintIssueDescriptionModel>(MessagePackSerializer.Deserialize<IssueDescriptionModelBase>(MessagePackSerializer.Serialize(fingerprint))).DescriptionValue;
        Assert.Equal(("Log4Shell", "<p>RCE</p>", "**RCE**", "Upgrade"), (value.Header, value.Html, value.Markdown, value.Recommendation));
        // A null value also round-trips as null rather than as an empty object.
        fingerprint.DescriptionValue = null;
        Assert.Null(((FingerprintIssueDescriptionModel)MessagePackSerializer.Deserialize<IssueDescriptionModelBase>(MessagePackSerializer.Serialize(fingerprint))).DescriptionValue);

        // Sca does not map to IssueDescriptionModel, so JSON serialization throws. Only the fact
        // of an exception is checked.
        description.IssueType = IssueType.Sca;
        Assert.ThrowsAny<Exception>(() => JsonConvert.SerializeObject(description));
    }

    [Fact]
    public void SettingsScopeKeepsTypedPropertiesInBothFormats()
    {
        // Values are stored as object: a string and a LicenseSettings.
        var scope = new SettingsScope(AuthScopeType.Common, new Dictionary<string, object>
        {
            ["ConnectionString"] = "Host=127.0.0.1",
            ["LicenseSettings"] = new LicenseSettings { ServerHost = "127.0.0.1", KeyNumber = "42" }
        });

        var fromJson = JsonConvert.DeserializeObject<SettingsScope>(JsonConvert.SerializeObject(scope));
        // The contractless resolver is used on both sides. Serializing and deserializing with
        // different options would not match.
        var fromMessagePack = MessagePackSerializer.Deserialize<SettingsScope>(
            MessagePackSerializer.Serialize(scope, MessagePack.Resolvers.ContractlessStandardResolver.Options),
            MessagePack.Resolvers.ContractlessStandardResolver.Options);

        foreach (var copy in new[] { fromJson, fromMessagePack })
        {
            // After each round trip the stored value is converted back to the requested type,
            // including the nested LicenseSettings.
            Assert.Equal("Host=127.0.0.1", copy.GetProperty<string>("ConnectionString"));
            Assert.Equal("42", copy.GetProperty<LicenseSettings>("LicenseSettings").KeyNumber);
        }

        // Asking for the wrong type, or for a name that is not present, throws ArgumentException
        // in both cases.
        Assert.Throws<ArgumentException>(() => scope.GetProperty<int>("ConnectionString"));
        Assert.Throws<ArgumentException>(() => scope.GetProperty<string>("Missing"));
    }
}
