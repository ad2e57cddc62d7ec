/*
 * Key, issuer and audience strings for JWT; each stays null until bound.
 */
namespace AI.Enterprise.Contracts.ServicesSettings.Auth
{
    public class JwtSettings
    {
        public string Key { get; set; } = null!;
        public string Issuer { get; set; } = null!;
        public string Audience { get; set; } = null!;
    }
}
