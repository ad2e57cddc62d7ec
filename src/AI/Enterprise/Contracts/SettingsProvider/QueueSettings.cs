/*
 * Queue connection user name, password, host and ushort port, stored by SettingsScope as the
 * Common QueueSettings entry.
 */
namespace AI.Enterprise.Contracts.SettingsProvider
{
    public class QueueSettings 
    {
        #region Properties 
        public string UserName { get; set; }

        public string Password { get; set; }

        public string Host { get; set; }

        public ushort Port { get; set; }
        #endregion  Properties 
    }
}
