/*
 * Kinds of credentials, numbered explicitly from zero; because None is zero, a default-valued
 * field reads as None.
 */
namespace AI.CredentialsContracts
{
    public enum CredentialsType
    {
        None = 0,
        Basic = 1,
        Token = 2,
        Ssh = 3,
        Certificate = 4,
        Cookie = 5,
        OAuth1A = 6,
    }
}
