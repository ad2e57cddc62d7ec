/*
 * Form sign-in for the black-box scan: a FormDetection mode written by enum name, the form's login
 * and password keys and values, the form's address and XPath, and a validation template.
 */
using AI.Domain.ScanSettings.BlackBox.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Domain.SettingsFile;

public sealed class BlackBoxFormAuthenticationSettingsFile
{
    [JsonConverter(typeof(StringEnumConverter))]
    public BlackBoxFormDetection FormDetection { get; set; }
    public string LoginKey { get; set; }
    public string PasswordKey { get; set; }
    public string Login { get; set; }
    public string Password { get; set; }
    public string FormAddress { get; set; }
    public string FormXPath { get; set; }
    public string ValidationTemplate { get; set; }
}
