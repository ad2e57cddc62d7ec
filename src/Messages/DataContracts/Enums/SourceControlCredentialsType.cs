/*
 * Seven kinds of source-control credentials: user names with passwords, access tokens, SSH keys
 * and basic authentication.
 */
namespace Messages.DataContracts.Enums
{
    public enum SourceControlCredentialsType
    {
        PersonalUsernameAndPassword,
        UsernameAndPasswordAuthType,
        PersonalAccessToken,
        SshKeyType,
        Basic,
        Ssh,
        AzurePersonalAccessToken
    }
}
