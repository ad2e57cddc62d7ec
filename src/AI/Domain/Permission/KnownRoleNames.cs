/*
 * Compile-time string constants for role names; because they are const, callers compile their
 * values in directly.
 */
namespace AI.Domain.Permission
{
    public static class KnownRoleNames
    {
        public const string ADMINISTRATOR = "Administrator";
        public const string PROJECT_MEMBER = "Project member";
        public const string SECURITY_MANAGER = "Security Manager";
    }
}
