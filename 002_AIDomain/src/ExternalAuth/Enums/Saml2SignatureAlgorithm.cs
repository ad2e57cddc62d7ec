namespace AI.Domain.ExternalAuth.Enums
{
    public enum Saml2SignatureAlgorithm
    {
    }
}
