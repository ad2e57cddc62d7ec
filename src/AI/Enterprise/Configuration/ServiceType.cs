/*
 * Lists service kinds; None, value 0, is the default, Service or Tool attributes mark members, and
 * swagger and gateway carry neither.
 */
using AI.Enterprise.Configuration.Attributes;

namespace AI.Enterprise.Configuration
{
    public enum ServiceType
    {
        None,

        [Service]
        authService,

        [Service]
        filesStore,

        [Service]
        notificationsService,

        [Service]
        backend,

        [Tool]
        dbTool,

        [Tool]
        vaultMigrator,

        swagger,
        gateway,
    }
}
