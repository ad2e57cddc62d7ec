/*
 * Checks how issue tracker credentials, connections, ticket templates, integration settings and
 * ticket links map between API models and domain or entity types through the program's mapper,
 * mostly in both directions. Each result is compared as a tuple, so one assert covers several
 * fields at once.
 */
using AI.Domain.IssueTracker;
using AI.Domain.IssueTracker.Credential;
using AI.Domain.IssueTracker.Credential.OAuth1A;
using AI.Enterprise.Mappings.Projects.SettingsFile;
using AI.Enterprise.Models.IssueTracker;
using AI.Enterprise.Models.IssueTracker.Auth;
using AI.Enterprise.Models.IssueTracker.Link;
using AutoMapper;
using MELDEMEX.Enterprise.Contracts.Model.IssueTracker;
using MELDEMEX.Enterprise.IssueTracker.Entities;
using Xunit;

namespace Security.Tests.Mappings;

public class IssueTrackerProfileTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so each fact gets its own mapper and no mapped
    /// state passes between them.
    /// </summary>
    private readonly IMapper _mapper = AiprojSettingsFileMapper.Create();

    [Fact]
    public void CredentialsAreBuiltByTheirTypeAndTrimmed()
    {
        // Only the branch that matches the credential class is filled: a basic credential leaves
        // OAuth null, and an OAuth credential without auth data still gets empty strings for its
        // key fields rather than nulls.
        var basic = _mapper.Map<CredentialsModel>(new BasicCredentials(IssueTrackerAuthType.Basic) { UserName = "u", Password = "p" });
        Assert.Equal((IssueTrackerAuthType.Basic, "u", "p", null), (basic.Type, basic.Basic.UserName, basic.Basic.Password, basic.OAuth));
        var oauth = _mapper.Map<CredentialsModel>(new OAuth1ACredentials(IssueTrackerAuthType.OAuth1A) { Token = "t" });
        Assert.Equal(("t", "", "", null), (oauth.OAuth.Token, oauth.OAuth.AuthData.PrivateKey, oauth.OAuth.AuthData.ConsumerKey, oauth.Basic));

        // On the way back, Type picks the credential class and each string is trimmed, so " u "
        // becomes "u"; an unset public key stays null.
        var fromBasic = Assert.IsType<BasicCredentials>(_mapper.Map<Credentials>(new CredentialsModel { Type = IssueTrackerAuthType.Basic, Basic = new BasicCredentialsModel { UserName = " u ", Password = " p " } }));
        Assert.Equal(("u", "p"), (fromBasic.UserName, fromBasic.Password));
        var fromOAuth = Assert.IsType<OAuth1ACredentials>(_mapper.Map<Credentials>(new CredentialsModel { Type = IssueTrackerAuthType.OAuth1A, OAuth = new OAuthCredentialsModel { Token = " t ", AuthData = new Oauth1DataModel { ConsumerKey = " k " } } }));
        Assert.Equal(("t", "k", null), (fromOAuth.Token, fromOAuth.AuthData.ConsumerKey, fromOAuth.AuthData.PublicKey));
        // A cast type value that matches neither handled class maps to null rather than throwing.
        Assert.Null(_mapper.Map<Credentials>(new CredentialsModel { Type = (IssueTrackerAuthType)9 }));

        var id = Guid.NewGuid();
        // The nested credentials model goes through the same type switch, so the connection's
        // Credentials can be cast to BasicCredentials.
        var connection = _mapper.Map<ConnectionSettings>(new ConnectionSettingsModel { Id = id, Host = "https://jira", TrackerType = TrackerType.Jira, Credentials = new CredentialsModel { Type = IssueTrackerAuthType.Basic, Basic = new BasicCredentialsModel { UserName = "u" } } });
        Assert.Equal((id, "https://jira", "u"), (connection.Id, connection.Host, ((BasicCredentials)connection.Credentials).UserName));
        Assert.Equal((id, TrackerType.Jira), (_mapper.Map<ConnectionModel>(connection).Id, _mapper.Map<ConnectionModel>(connection).TrackerType));
    }

    [Fact]
    public void IntegrationSettingsTemplatesAndLinksMapByTrackerType()
    {
        // Template fields are a name-to-values dictionary in the model and a list of named fields
        // in the domain; the two "labels" values keep their order both ways.
        var template = _mapper.Map<TicketTemplate>(new TicketTemplateModel { Fields = new Dictionary<string, IReadOnlyCollection<string>> { ["labels"] = new[] { "sast", "web" } } });
        Assert.Equal("labels", template.Fields.Single().Name.ToString());
        Assert.Equal(new[] { "sast", "web" }, template.Fields.Single().Values);
        Assert.Equal(new[] { "sast", "web" }, _mapper.Map<TicketTemplateModel>(template).Fields["labels"]);

        // IsActive comes back false and TriggerId stays null after the round trip, so neither
        // value is carried through these maps.
        var settings = _mapper.Map<IssueTrackerIntegrationSettings>(new IssueTrackerIntegrationSettingsModel { IsActive = true, TicketTypeId = "10001", ProjectName = "SEC" });
        Assert.Equal(("10001", "SEC", null), (settings.TicketType, settings.ProjectName, settings.TriggerId));
        var model = _mapper.Map<IssueTrackerIntegrationSettingsModel>(settings);
        Assert.Equal(("10001", false), (model.TicketTypeId, model.IsActive));

        var connectionId = Guid.NewGuid();
        // Links pick their concrete class by TrackerType in both directions, and the Youtrack
        // model gets its TrackerType from the link's class.
        var tfs = Assert.IsType<TfsTicketLink>(_mapper.Map<TicketLink>(new TfsTicketLinkModel { TrackerType = TrackerType.Tfs, ConnectionId = connectionId, CollectionId = "c", ProjectId = "p" }));
        Assert.Equal((connectionId, "c", "p"), (tfs.ConnectionId, tfs.CollectionId, tfs.ProjectId));
        var youtrack = Assert.IsType<YoutrackTicketLinkModel>(_mapper.Map<BaseTicketLinkModel>(new YoutrackTicketLink(connectionId) { ProjectId = "y" }));
        Assert.Equal((TrackerType.Youtrack, connectionId, "y"), (youtrack.TrackerType, youtrack.ConnectionId, youtrack.ProjectId));
        Assert.IsType<JiraTicketLink>(_mapper.Map<TicketLink>(new JiraTicketLinkModel { TrackerType = TrackerType.Jira }));
        // A TrackerType with no matching link class throws ArgumentOutOfRangeException, unlike the
        // credentials map above, which returns null.
        Assert.Throws<ArgumentOutOfRangeException>(() => _mapper.Map<TicketLink>(new JiraTicketLinkModel { TrackerType = (TrackerType)9 }));
    }
}
