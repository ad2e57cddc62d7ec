/*
 * Checks AutoMapper maps between the enterprise API models and the domain and security entities
 * for access tokens, initiators, members, roles, permissions and auth providers. All of them use
 * the mapper built by AiprojSettingsFileMapper.Create. Several tests map a model onto an existing
 * entity, then check that the fields the model must not touch keep their values, such as a token's
 * key, a role's system flag or a user's last login. The provider tests show settings blocks copied
 * according to the provider's scheme on the way out, and copied back as the model holds them on
 * the way in.
 */
using AI.Domain.AccessToken.Enums;
using AI.Domain.Auth;
using AI.Domain.ExternalAuth;
using AI.Domain.ExternalAuth.Enums;
using AI.Domain.Permission;
using AI.Domain.User;
using AuthProviderScheme = AI.Enterprise.Configuration.AuthProviderScheme;
using AI.Enterprise.Contracts.Model.Initiator;
using AI.Enterprise.Mappings.Projects.SettingsFile;
using AI.Enterprise.Models.AccessToken;
using AI.Enterprise.Models.Auth;
using AI.Enterprise.Models.ExternalAuth;
using AI.Enterprise.Models.Initiator;
using AI.Enterprise.Models.Permission;
using AI.Enterprise.Models.User;
using AutoMapper;
using Xunit;
using AccessToken = AI.Enterprise.Security.Entities.AccessToken;
using UserMapping = AI.Enterprise.Security.Settings.UserMapping;
using LdapSettings = AI.Enterprise.Security.Settings.LdapSettings;
using OpenIdSettings = AI.Enterprise.Security.Settings.OpenIdSettings;
using Saml2Settings = AI.Enterprise.Security.Settings.Saml2Settings;
using RoleMapping = AI.Enterprise.Security.Settings.RoleMapping;

namespace Security.Tests.Mappings;

public class AuthProfileTests
{
    /// <summary>
    /// Each test instance builds its own mapper, so no test shares mapper state with another.
    /// </summary>
    private readonly IMapper _mapper = AiprojSettingsFileMapper.Create();

    [Fact]
    public void AccessTokenScopesAreOredIntoFlagsAndListedBack()
    {
        // Key, IsRevoked and UserCreatorId are set before the map to see whether the model
        // overwrites them.
        var token = new AccessToken { Key = "secret", IsRevoked = true, UserCreatorId = Guid.NewGuid() };
        _mapper.Map(new AccessTokenModel { Name = "ci", Scopes = new[] { AccessTokenScopeType.ScanAgent, AccessTokenScopeType.LightClientAndPlugins, AccessTokenScopeType.ScanAgent } }, token);
        // Mapping the model onto the token sets only Name and Scopes. The repeated ScanAgent is
        // ORed in once, and Key and IsRevoked keep their values.
        Assert.Equal(("ci", AccessTokenScopeType.ScanAgent | AccessTokenScopeType.LightClientAndPlugins, "secret", true), (token.Name, token.Scopes, token.Key, token.IsRevoked));

        // Mapping back splits the flags into one entry per set scope, with LightClientAndPlugins
        // before ScanAgent, whatever order the model gave them in.
        Assert.Equal(new[] { AccessTokenScopeType.LightClientAndPlugins, AccessTokenScopeType.ScanAgent }, _mapper.Map<AccessTokenModel>(token).Scopes);
        // A token with no scopes lists an empty array, not null.
        Assert.Empty(_mapper.Map<AccessTokenModel>(new AccessToken()).Scopes);

        var created = _mapper.Map<AccessToken>(new AccessTokenCreateModel { Name = "new", Scopes = Array.Empty<AccessTokenScopeType>() });
        // An empty scope list gives None, and Id stays the empty Guid while Key stays null, so the
        // create map fills in neither.
        Assert.Equal((Guid.Empty, AccessTokenScopeType.None, null), (created.Id, created.Scopes, created.Key));
    }

    [Fact]
    public void UsersAndTokensBecomeInitiatorsAndMemberUpdatesTakeOnlyTheRoles()
    {
        var user = new User { Id = Guid.NewGuid(), Name = "Alice", Email = "a@x", Login = "alice" };
        var fromUser = _mapper.Map<InitiatorModel>(user);
        // A user initiator carries the user's id twice, as Id and as RelatedEntityId, along with
        // name, email and login.
        Assert.Equal((InitiatorType.User, user.Id, user.Id, "Alice", "a@x", "alice"), (fromUser.Type, fromUser.RelatedEntityId, fromUser.Id, fromUser.Name, fromUser.Email, fromUser.Login));

        var token = new AccessToken { Id = Guid.NewGuid(), Name = "ci" };
        var fromToken = _mapper.Map<InitiatorModel>(token);
        // A token initiator takes the token's name and has no email or login.
        Assert.Equal((InitiatorType.AccessToken, token.Id, "ci", null, null), (fromToken.Type, fromToken.RelatedEntityId, fromToken.Name, fromToken.Email, fromToken.Login));

        var member = new UserInfo { Id = user.Id, Name = "Alice", Email = "a@x", IsActive = true, Authentication = "Ldap" };
        // Only the roles are expected to change on the member; the test checks that the rest
        // survives the map.
        _mapper.Map(new UpdateMemberModel
        {
            Id = user.Id,
            Roles = new[] { new MemberRoleModel { Name = "Auditor", AllProjects = true, Projects = new[] { new AI.Enterprise.Models.Project.RoleProjectModel { Name = "Shop" } } } },
        }, member);
        // Name, email, active flag and authentication kind are the values the member had before
        // the map.
        Assert.Equal(("Alice", "a@x", true, "Ldap"), (member.Name, member.Email, member.IsActive, member.Authentication));
        Assert.Equal(("Auditor", true, "Shop"), (member.Roles.Single().Name, member.Roles.Single().AllProjects, member.Roles.Single().Projects.Single().Name));

        var model = _mapper.Map<MemberModel>(member);
        // MemberModel has no login from UserInfo, so Login comes out null.
        Assert.Equal(("Alice", null, "Auditor"), (model.Name, model.Login, model.Roles.Single().Name));
        Assert.Equal("Owner", _mapper.Map<ProjectMemberModel>(new ProjectMember { Roles = new[] { new ProjectMemberRole { Name = "Owner" } } }).Roles.Single().Name);
    }

    [Fact]
    public void RoleUpsertsLeaveTheSystemFlagAndCreationDate()
    {
        var created = new DateTime(2024, 1, 2);
        // The role starts as a system role with a creation date, to see whether an upsert
        // overwrites either.
        var role = new Role { Name = "Admin", IsSystem = true, CreatedDateTime = created };
        _mapper.Map(new RoleUpsertModel { Name = "Auditors", Description = "read", Permissions = new[] { PermissionType.CreateProject } }, role);
        // Name, description and permissions take the upsert's values, while IsSystem and
        // CreatedDateTime keep the old ones.
        Assert.Equal(("Auditors", "read", true, created, PermissionType.CreateProject), (role.Name, role.Description, role.IsSystem, role.CreatedDateTime, role.Permissions.Single()));

        // The system flag is still passed on to the read model.
        Assert.True(_mapper.Map<RoleModel>(role).IsSystem);
        var permissions = _mapper.Map<ProjectPermissions>(new ProjectPermissionsModel { ProjectId = Guid.NewGuid(), Permissions = new[] { PermissionType.CreateProject } });
        Assert.Equal(PermissionType.CreateProject, permissions.Permissions.Single());
    }

    [Fact]
    public void ProviderRecordsAndUsersKeepWhatOnlyTheServerSets()
    {
        var settingsId = Guid.NewGuid();
        // The settings id is given as a string; the record parses it into a Guid SettingsId and
        // leaves its numeric Id at 0.
        var record = _mapper.Map<AuthProviderBase>(new AuthProvider { Id = settingsId.ToString(), Name = "corp", Scheme = AuthProviderScheme.Ldap });
        Assert.Equal((0L, settingsId, "corp", AuthProviderScheme.Ldap), (record.Id, record.SettingsId, record.Name, record.Scheme));
        // The record's numeric Id and SettingsId pass unchanged into the API model.
        Assert.Equal((0L, settingsId), (_mapper.Map<AuthProviderModel>(record).Id, _mapper.Map<AuthProviderModel>(record).SettingsId));

        // These fields are set before the map to see whether the user model overwrites them.
        var user = new User { IsActive = true, IsExternal = true, LastLoginDate = DateTime.UnixEpoch };
        _mapper.Map(new UserModel { Id = Guid.NewGuid(), Name = "Bob", Email = "b@x", Login = "bob" }, user);
        // Name and login come from the model, while the active and external flags and
        // LastLoginDate keep their values.
        Assert.Equal(("Bob", "bob", true, true, DateTime.UnixEpoch), (user.Name, user.Login, user.IsActive, user.IsExternal, user.LastLoginDate));

        // The LDAP sync state copies its provider id and progress flag as they are.
        var state = _mapper.Map<LdapSyncStateModel>(new LdapSyncState { ProviderId = "p1", IsInProgress = true });
        Assert.Equal(("p1", true), (state.ProviderId, state.IsInProgress));
    }

    [Fact]
    public void ProviderSettingsCarryOnlyTheBlockOfTheirScheme()
    {
        // Both the LDAP and OpenID blocks are filled in, so the map must pick one by Scheme.
        var provider = new AuthProvider
        {
            Id = "p1", Name = "corp", Scheme = AuthProviderScheme.Ldap,
            LdapSettings = new LdapSettings { Host = "dc01", CaCertificate = new Cert { Name = "ca.pem", Content = new byte[] { 1 } } },
            OpenIdSettings = new OpenIdSettings { Authority = "https://id" },
            UserMappings = new[] { new UserMapping { Value = "mail" } },
            RoleMappings = new[] { new RoleMapping { Field = "memberOf", Values = new[] { "admins" }, Role = new MemberRole { Name = "Admin" } } },
        };

        var model = _mapper.Map<AuthProviderSettingsModel>(provider);
        // With the Ldap scheme only the LDAP block is mapped, including its certificate's name,
        // and OpenIdSettings is null although the provider has one.
        Assert.Equal(("p1", "corp", "dc01", "ca.pem", null), (model.Id, model.Name, model.LdapSettings.Host, model.LdapSettings.CaCertificate.Name, model.OpenIdSettings));
        // User and role mappings are copied whatever the scheme.
        Assert.Equal(("mail", "admins", "Admin"), (model.UserMappings.Single().Value, model.RoleMappings.Single().Values.Single(), model.RoleMappings.Single().Role.Name));

        provider.Scheme = AuthProviderScheme.OpenIdConnect;
        model = _mapper.Map<AuthProviderSettingsModel>(provider);
        // Switching the scheme to OpenIdConnect flips which block is copied: now LdapSettings is
        // null.
        Assert.Equal(("https://id", null), (model.OpenIdSettings.Authority, model.LdapSettings));
        provider.Scheme = AuthProviderScheme.Saml2;
        provider.Saml2Settings = new Saml2Settings { Issuer = "sp", NameIdPolicy = Saml2NameIdPolicy.Persistent };
        // Under Saml2 the SAML block is copied, NameIdPolicy included.
        Assert.Equal(Saml2NameIdPolicy.Persistent, _mapper.Map<AuthProviderSettingsModel>(provider).Saml2Settings.NameIdPolicy);

        // This model came from the OpenIdConnect map, so it already holds the OpenID block and now
        // gets a SAML block as well.
        model.Saml2Settings = new Saml2SettingsModel { Issuer = "sp" };
        var back = _mapper.Map<AuthProvider>(model);
        // Mapping back leaves Id null and copies both blocks the model holds, along with name and
        // user mappings.
        Assert.Equal((null, "corp", "https://id", "sp", "mail"), (back.Id, back.Name, back.OpenIdSettings.Authority, back.Saml2Settings.Issuer, back.UserMappings.Single().Value));
    }
}
