namespace Messages.DataContracts.Enums
{
    public enum SourceControlCredentialsType
    {
        PersonalUsernameAndPassword,
        UsernameAndPasswordAuthType,
        PersonalAccessToken,
        SshKeyType,
        Basic,
        AzurePersonalAccessToken,

        // The name the source control mapping profile uses for the SSH key sign-in.
        Ssh = SshKeyType
    }
}
