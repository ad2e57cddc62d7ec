/*
 * Two byte-backed enums sharing the values Add, Remove and Update, numbered 0 to 2.
 */
namespace AI.Domain.Permission
{
    public enum MemberAction : byte
    {
        Add,
        Remove,
        Update
    }

    public enum PermissionAction : byte
    {
        Add,
        Remove,
        Update
    }
}
