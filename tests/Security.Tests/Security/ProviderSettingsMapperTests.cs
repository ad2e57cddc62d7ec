/*
 * Checks the mapping of identity provider settings: OpenID response types and modes to text and
 * back, and keeping stored secrets when incoming values are masked. It also covers role mapping to
 * entities and back, and JSON deserialization of a provider model whose settings type depends on
 * its scheme.
 */
using AI.Domain.ExternalAuth.Enums;
using AI.Enterprise.Security.Mappers;
using AI.Enterprise.Security.Model;
using AI.Enterprise.Security.Settings;
using Newtonsoft.Json;
using Xunit;

namespace Security.Tests.Security;

public class ProviderSettingsMapperTests
{
    [Fact]
    public void OpenIdResponseTypeAndModeMapBothWays()
    {
        // For every response type, the two mappers must give the same text, and that text must map
        // back to the same type.
        foreach (var type in Enum.GetValues<OpenIdResponseType>())
        {
            var text = OpenIdResponseConstantsContainer.MapResponseType(type);
            Assert.Equal(type, OpenIdResponseConstantsContainer.MapResponseType(text));
            Assert.Equal(text, OpenIdResponseTypeMapper.MapResponseType(type));
            Assert.Equal(type, OpenIdResponseTypeMapper.MapResponseType(text));
        }

        foreach (var mode in Enum.GetValues<OpenIdResponseMode>())
        {
            var text = OpenIdResponseConstantsContainer.MapResponseMode(mode);
            Assert.Equal(mode, OpenIdResponseConstantsContainer.MapResponseMode(text));
            // The mode mapper is only checked for its own round trip. Its text is not compared
            // with the container's.
            Assert.Equal(mode, OpenIdResponseModeMapper.MapResponseMode(OpenIdResponseModeMapper.MapResponseMode(mode)));
        }

        Assert.Equal("code id_token", OpenIdResponseConstantsContainer.MapResponseType(OpenIdResponseType.CodeIdToken));
        Assert.Equal("form_post", OpenIdResponseConstantsContainer.MapResponseMode(OpenIdResponseMode.FormPost));
        // Words in another order than the mapping's own do not give CodeIdToken; "id_token code"
        // gives Code.
        Assert.Equal(OpenIdResponseType.Code, OpenIdResponseConstantsContainer.MapResponseType("id_token code"));
        // A null mode maps to Query.
        Assert.Equal(OpenIdResponseMode.Query, OpenIdResponseModeMapper.MapResponseMode(null));

        // "*****" in the incoming settings is replaced by the stored secret.
        var secret = new OpenIdSettings { ClientSecret = "*****" }.UnsealCredentials(new OpenIdSettings { ClientSecret = "stored" });
        Assert.Equal("stored", secret.ClientSecret);
    }

    [Fact]
    public void Saml2AndLdapSettingsKeepTheirStoredSecretsWhenMasked()
    {
        var stored = new Saml2Settings { SigningCertificatePassword = "pfx-pass", SigningCertificateFileName = "old.pfx" };
        var saml = new Saml2Settings { SigningCertificatePassword = "*****", SigningCertificateFileName = "new.pfx" }.UnsealCredentials(stored);
        // Only the masked password is taken from the stored settings. The new file name is kept.
        Assert.Equal(("pfx-pass", "new.pfx"), (saml.SigningCertificatePassword, saml.SigningCertificateFileName));

        var ldapStored = new LdapSettings { RootUserPassword = "reader-secret" };
        Assert.Equal("reader-secret", new LdapSettings { RootUserPassword = "*****" }.UnsealCredentials(ldapStored).RootUserPassword);
        // An empty password is not a mask, so it stays empty rather than taking the stored one.
        Assert.Equal("", new LdapSettings { RootUserPassword = "" }.UnsealCredentials(ldapStored).RootUserPassword);
        // With no stored settings, the mask itself remains.
        Assert.Equal("*****", new LdapSettings { RootUserPassword = "*****" }.UnsealCredentials(null).RootUserPassword);

        var entity = new RoleMapping { Field = "memberOf", Values = new[] { "cn=a", "cn=b" }, GlobalRoleId = 2 }.MapToEntity(providerId: 7);
        // Values are joined with ", " into one string, and the provider id 7 becomes
        // AuthProviderId 7L.
        Assert.Equal(("cn=a, cn=b", 7L), (entity.Values, entity.AuthProviderId));
        // Mapping back splits that string into the original two values.
        Assert.Equal(new[] { "cn=a", "cn=b" }, entity.MapFromEntity().Values);
    }

    [Fact]
    public void ProviderModelReadsTheSettingsOfItsScheme()
    {
        // Builds provider JSON around the given scheme and settings, with one user mapping and one
        // role mapping, so each case only varies the scheme and settings.
        AuthProviderBaseModel Read(string scheme, string settings) => JsonConvert.DeserializeObject<AuthProviderBaseModel>(
            $"{{\"name\":\"corp\",\"scheme\":\"{scheme}\",\"enabled\":true,\"settings\":{settings}," +
            "\"userMappings\":[{\"field\":\"LoginField\",\"value\":\"uid\"}],\"roleMappings\":[{\"field\":\"memberOf\",\"values\":[\"cn=a\"],\"globalRoleId\":2}]}");

        var ldap = Read("Ldap", "{\"Host\":\"ldap.corp\",\"Port\":389}");
        // The "Ldap" scheme makes Settings an LdapSettings, so the casts hold.
        Assert.Equal(("ldap.corp", 389), (((LdapSettings)ldap.Settings).Host, ((LdapSettings)ldap.Settings).Port));
        Assert.Equal((UserMappingFieldType.LoginField, "uid", 2L), (ldap.UserMappings[0].Field, ldap.UserMappings[0].Value, ldap.RoleMappings[0].GlobalRoleId));

        var openId = Read("OpenIdConnect", "{\"Authority\":\"https://id.corp\",\"ResponseType\":\"CodeIdToken\"}");
        Assert.Equal(OpenIdResponseType.CodeIdToken, Assert.IsType<OpenIdSettings>(openId.Settings).ResponseType);
        Assert.Equal("idp.corp", Assert.IsType<Saml2Settings>(Read("Saml2", "{\"Issuer\":\"idp.corp\"}").Settings).Issuer);

        // JSON with no scheme deserializes to null rather than throwing.
        Assert.Null(JsonConvert.DeserializeObject<AuthProviderBaseModel>("{\"name\":\"corp\"}"));
        // A scheme that matches no settings type throws JsonException.
        Assert.Throws<JsonException>(() => Read("Kerberos", "{}"));
    }
}
