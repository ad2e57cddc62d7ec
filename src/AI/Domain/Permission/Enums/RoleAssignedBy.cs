/*
 * Two-value enum with default int backing, where User is 0 and System is 1.
 */
namespace AI.Domain.Permission.Enums
{
    public enum RoleAssignedBy
    {
        User,
        System
    }
}
