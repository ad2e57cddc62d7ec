namespace AI.Core.Global
{
    /// <summary>
    /// Whether the operator has logged in; the host's login sets it. The files name no table of
    /// rights, so a logged-in operator holds every right.
    /// </summary>
    public static class Rights
    {
        public static bool IsLogin { get; set; }

        public static bool CheckRight(string right)
        {
            return IsLogin;
        }
    }
}
