namespace AI.Domain.Permission
{
    /// <summary>
    /// How a set of requested permissions is checked against the ones a user holds.
    /// </summary>
    public enum PermissionCheckStrategy
    {
    }
}
