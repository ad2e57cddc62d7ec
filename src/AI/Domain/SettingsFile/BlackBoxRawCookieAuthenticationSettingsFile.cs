/*
 * Cookie sign-in for the black-box scan: a raw cookie string, a validation address and a
 * validation template.
 */
namespace AI.Domain.SettingsFile;

public sealed class BlackBoxRawCookieAuthenticationSettingsFile
{
    public string ValidationAddress { get; set; }
    public string ValidationTemplate { get; set; }
    public string Cookie { get; set; }
}
