/*
 * Two kinds of source-control credentials: a user name with a password, or a token.
 */
namespace Messages.DataContracts.Enums
{
    public enum SourceControlCredentalsType
    {
        UserNamePassword,
        Token
    }
}
