/*
 * Plain holder for the JWT key, issuer and audience strings.
 */
namespace AI.Enterprise.Contracts.ServicesSettings.Auth;

public class JwtSettings
{
    public string Key { get; set; }

    public string Issuer { get; set; }

    public string Audience { get; set; }
}
