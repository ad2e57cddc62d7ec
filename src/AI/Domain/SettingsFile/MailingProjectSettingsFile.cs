/*
 * The project mailing section: a switch and a list of recipients, which defaults to an empty array
 * rather than null.
 */
using System;

namespace AI.Domain.SettingsFile
{
    public sealed class MailingProjectSettingsFile
    {
        public bool Enabled { get; set; }
        public string[] EmailRecipients { get; set; } = Array.Empty<string>();
    }
}
