namespace AI.Domain.SettingsFile
{
    public sealed class MailingProjectSettingsFile
    {
    }
}
