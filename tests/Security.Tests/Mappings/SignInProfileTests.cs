/*
 * Checks the sign-in mappings of the same mapper: access tokens, users and their auth provider,
 * role mappings, provider settings between the configuration and security shapes, and users and
 * tokens turned into initiators. Many tests map into an existing entity to show which members
 * survive, such as keys, creators, ids and permissions. Provider settings are checked in both
 * directions. The scheme decides which settings type comes out, and text values such as SAML URIs
 * and OpenID modes become enums and go back to text.
 */
using AI.Domain.AccessToken.Enums;
using AI.Domain.ExternalAuth.Enums;
using PermissionType = AI.Domain.Permission.PermissionType;
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.Model;
using AI.Enterprise.Contracts.Model.Initiator;
using AI.Enterprise.Mappings.Projects.SettingsFile;
using AI.Enterprise.Security.Entities;
using AI.Enterprise.Security.Extensions;
using AI.Enterprise.Security.Model;
using AutoMapper;
using Xunit;
using Config = AI.Enterprise.Configuration;
using Sec = AI.Enterprise.Security.Settings;

namespace Security.Tests.Mappings;

// The root profiles: 012's contracts and 004's provider configuration onto 023's entities and models.
public class SignInProfileTests
{
    /// <summary>
    /// A new mapper is built for each test, because xUnit creates the class once per test.
    /// </summary>
    private readonly IMapper _mapper = AiprojSettingsFileMapper.Create();

    [Fact]
    public void TokensKeepTheirKeyAndCreatorAndCarryTheirScopes()
    {
        // The existing token holds a key and a creator that the model doesn't supply, and mapping
        // into it must keep them.
        var token = new AccessToken { Key = "secret", UserCreator = "alice" };
        _mapper.Map(new AccessTokenModel { Id = Guid.NewGuid(), Name = "ci", Scopes = AccessTokenScopeType.ScanAgent }, token);
        Assert.Equal(("ci", AccessTokenScopeType.ScanAgent, "secret", "alice"), (token.Name, token.Scopes, token.Key, token.UserCreator));

        // A combination of scope flags survives unchanged. The entity has no UserCreator set, and
        // Creator comes out null.
        var model = _mapper.Map<AccessTokenModel>(new AccessToken { Scopes = AccessTokenScopeType.ScanAgent | AccessTokenScopeType.LightClientAndPlugins });
        Assert.Equal((AccessTokenScopeType.ScanAgent | AccessTokenScopeType.LightClientAndPlugins, null), (model.Scopes, model.Creator));

        // The create model carries no Id and no creation time. The map leaves both at their
        // defaults instead of filling them.
        var created = _mapper.Map<AccessToken>(new AccessTokenCreateModel { Name = "new", Scopes = AccessTokenScopeType.LightClientAndPlugins });
        Assert.Equal((Guid.Empty, default(DateTime), AccessTokenScopeType.LightClientAndPlugins), (created.Id, created.CreatedDateTime, created.Scopes));
    }

    [Fact]
    public void UsersCarryTheirProviderAndRoleMappingValuesAreStoredAsOneString()
    {
        var settingsId = Guid.NewGuid();
        // The nested AuthProvider must carry its id (7, a long), settings id and scheme onto the
        // entity.
        var entity = _mapper.Map<UserEntity>(new UserModel { Login = "bob", AuthProvider = new AuthProvider { Id = 7, SettingsId = settingsId, Scheme = Config.AuthProviderScheme.Ldap } });
        Assert.Equal(("bob", 7L, settingsId, Config.AuthProviderScheme.Ldap), (entity.Login, entity.AuthProvider.Id, entity.AuthProvider.SettingsId, entity.AuthProvider.Scheme));
        // The reverse map keeps the provider's SettingsId.
        Assert.Equal(settingsId, _mapper.Map<UserModel>(entity).AuthProvider.SettingsId);

        // The row already has an Id and an AuthProviderId that the role mapping model doesn't
        // carry.
        var row = new RoleMappingsEntity { Id = 3, AuthProviderId = 7 };
        // The Values array is joined with ", ", so { "Admin", "Reader" } is stored as "Admin,
        // Reader", while Id 3 and AuthProviderId 7 stay.
        _mapper.Map(new Sec.RoleMappingModel { Field = "memberOf", Values = new[] { "Admin", "Reader" } }, row);
        Assert.Equal(("Admin, Reader", 3L, 7L), (row.Values, row.Id, row.AuthProviderId));
        // A model with no Values stores an empty string, not null.
        Assert.Equal("", _mapper.Map<RoleMappingsEntity>(new Sec.RoleMappingModel()).Values);
        // Splitting "Admin, Reader" gives "Admin" and "Reader" with no leading space, so the split
        // also trims each part.
        Assert.Equal(new[] { "Admin", "Reader" }, _mapper.Map<Sec.RoleMappingModel>(row).Values);
        // An entity with no Values gives an empty array rather than null.
        Assert.Empty(_mapper.Map<Sec.RoleMappingModel>(new RoleMappingsEntity()).Values);

        // The entity's Id and SettingsId must survive, while name, scheme and Enabled are replaced
        // from the base model.
        var provider = new AuthProviderEntity { Id = 7, SettingsId = settingsId };
        _mapper.Map(new AuthProviderBaseModel { Name = "corp", Scheme = Config.AuthProviderScheme.Saml2, Enabled = true }, provider);
        Assert.Equal((7L, settingsId, "corp", Config.AuthProviderScheme.Saml2, true), (provider.Id, provider.SettingsId, provider.Name, provider.Scheme, provider.Enabled));
    }

    [Fact]
    public void ProviderSettingsTurnFromConfigurationTextIntoTheSchemesTypesAndBack()
    {
        // On the configuration side the certificate is base64 text, and the algorithm and name-id
        // policy are URI strings.
        var saml = new Config.Saml2Settings
        {
            Issuer = "sp", SigningCertificateFile = Convert.ToBase64String(new byte[] { 1, 2 }),
            SignatureAlgorithm = "http://www.w3.org/2001/04/xmldsig-more#rsa-sha256",
            NameIdPolicy = "urn:oasis:names:tc:SAML:2.0:nameid-format:persistent",
        };
        // Scheme Saml2 decides that Settings becomes the security-side Saml2Settings.
        var view = _mapper.Map<AuthProviderViewModel>(new Config.AuthProviderWithSettings { Id = Guid.NewGuid(), Name = "sso", Scheme = Config.AuthProviderScheme.Saml2, Settings = saml, Enabled = true });
        var samlView = Assert.IsType<Sec.Saml2Settings>(view.Settings);
        // The certificate is decoded to bytes, and encoding them again gives back the original
        // base64 string.
        Assert.Equal(("sso", true, "sp", saml.SigningCertificateFile), (view.Name, view.Enabled, samlView.Issuer, Convert.ToBase64String(samlView.SigningCertificateFile)));
        // The two URI strings become the Sha256Rsa and Persistent enum values.
        Assert.Equal((Saml2SignatureAlgorithm.Sha256Rsa, Saml2NameIdPolicy.Persistent), (samlView.SignatureAlgorithm, samlView.NameIdPolicy));

        // The OpenID texts "form_post" and "code id_token" become FormPost and CodeIdToken.
        var openId = new Config.OpenIdSettings { Authority = "https://id", ResponseMode = "form_post", ResponseType = "code id_token" };
        var openIdView = Assert.IsType<Sec.OpenIdSettings>(_mapper.Map<AuthProviderViewModel>(new Config.AuthProviderWithSettings { Scheme = Config.AuthProviderScheme.OpenIdConnect, Settings = openId }).Settings);
        Assert.Equal(("https://id", OpenIdResponseMode.FormPost, OpenIdResponseType.CodeIdToken), (openIdView.Authority, openIdView.ResponseMode, openIdView.ResponseType));
        // an LDAP provider whose settings are not LDAP's shows none
        Assert.Null(_mapper.Map<AuthProviderViewModel>(new Config.AuthProviderWithSettings { Scheme = Config.AuthProviderScheme.Ldap, Settings = openId }).Settings);
        // When scheme and settings type agree, the LDAP host is carried over.
        Assert.Equal("dc01", Assert.IsType<Sec.LdapSettings>(_mapper.Map<AuthProviderViewModel>(new Config.AuthProviderWithSettings { Scheme = Config.AuthProviderScheme.Ldap, Settings = new Config.LdapSettings { Host = "dc01" } }).Settings).Host);

        // A null algorithm must go back to configuration as null, not as a default URI.
        samlView.SignatureAlgorithm = null;
        // Going back, the byte certificate is encoded to the same base64 text, and the policy enum
        // returns to its original URI.
        var back = _mapper.Map<Config.AuthProviderWithSettings>(new AuthProviderBaseModel { Name = "sso", Scheme = Config.AuthProviderScheme.Saml2, Settings = samlView });
        var samlBack = Assert.IsType<Config.Saml2Settings>(back.Settings);
        Assert.Equal(("sso", saml.SigningCertificateFile, null, saml.NameIdPolicy), (back.Name, samlBack.SigningCertificateFile, samlBack.SignatureAlgorithm, samlBack.NameIdPolicy));
        // The enums go back to text: Fragment becomes "fragment" and IdTokenToken becomes
        // "id_token token".
        var openIdBack = _mapper.Map<Config.AuthProviderWithSettings>(new AuthProviderBaseModel { Scheme = Config.AuthProviderScheme.OpenIdConnect, Settings = new Sec.OpenIdSettings { ResponseMode = OpenIdResponseMode.Fragment, ResponseType = OpenIdResponseType.IdTokenToken } });
        Assert.Equal(("fragment", "id_token token"), (((Config.OpenIdSettings)openIdBack.Settings).ResponseMode, ((Config.OpenIdSettings)openIdBack.Settings).ResponseType));
        // LDAP settings go back with both host and SslPort.
        var ldapBack = _mapper.Map<Config.AuthProviderWithSettings>(new AuthProviderBaseModel { Scheme = Config.AuthProviderScheme.Ldap, Settings = new Sec.LdapSettings { Host = "dc01", SslPort = 636 } });
        Assert.Equal(("dc01", 636), (((Config.LdapSettings)ldapBack.Settings).Host, ((Config.LdapSettings)ldapBack.Settings).SslPort));
    }

    [Fact]
    public void UsersAndTokensBecomeInitiatorsAndRolesLeaveTheirPermissions()
    {
        var userId = Guid.NewGuid();
        // A user becomes an initiator of type User. Both Id and RelatedEntityId are the user's id,
        // and Email and Login are copied.
        var user = _mapper.Map<InitiatorModel>(new UserModel { Id = userId, Name = "Alice", Email = "a@x", Login = "alice" });
        Assert.Equal((InitiatorType.User, userId, userId, "a@x", "alice"), (user.Type, user.Id, user.RelatedEntityId, user.Email, user.Login));

        var tokenId = Guid.NewGuid();
        // A token becomes an initiator of type AccessToken named after the token, with both ids
        // set to the token id and no email.
        var token = _mapper.Map<InitiatorModel>(new AccessTokenModel { Id = tokenId, Name = "ci" });
        Assert.Equal((InitiatorType.AccessToken, tokenId, tokenId, "ci", null), (token.Type, token.Id, token.RelatedEntityId, token.Name, token.Email));
        // 023's own helper names a token the same way
        var fromHelper = new AccessTokenModel { Id = tokenId, Name = "ci" }.ToInitiatorModel();
        // The helper must give the same type and the same two ids as the mapper.
        Assert.Equal((InitiatorType.AccessToken, tokenId, tokenId), (fromHelper.Type, fromHelper.Id, fromHelper.RelatedEntityId));

        // The role already holds CreateProject.
        var role = new Role { Permissions = PermissionType.CreateProject };
        // The model's Permissions array (ManageLicense) is not applied, so the role keeps
        // CreateProject while Id, Name and IsGlobal are replaced.
        _mapper.Map(new RoleModel { Id = 2, Name = "Auditor", IsGlobal = true, Permissions = new[] { PermissionType.ManageLicense } }, role);
        Assert.Equal((2L, "Auditor", true, PermissionType.CreateProject), (role.Id, role.Name, role.IsGlobal, role.Permissions));
        // The reverse map leaves Permissions null.
        Assert.Null(_mapper.Map<RoleModel>(role).Permissions);
        // The permissions array on the model is ignored here too, and the result is
        // PermissionType.None.
        Assert.Equal(PermissionType.None, _mapper.Map<ProjectPermissions>(new ProjectPermissionsModel { RoleId = 2, Permissions = new[] { PermissionType.ManageLicense } }).Permissions);
    }
}
