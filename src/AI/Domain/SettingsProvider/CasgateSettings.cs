namespace AI.Domain.SettingsProvider;

/// <summary>
/// The Casgate section: an account and the client id and secret of the application; all four are
/// kept encrypted in the configuration.
/// </summary>
public class CasgateSettings
{
    public string UserName { get; set; }

    public string Password { get; set; }

    public string AppClientId { get; set; }

    public string AppClientSecret { get; set; }
}
