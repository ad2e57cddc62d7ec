using MessagePack;

namespace AI.Enterprise.Models.Permission;

/// <summary>
/// One member's permission change in MembersPermissionChangeMessage.
/// </summary>
[MessagePackObject]
public sealed class UserPermissionActionModel
{
}
