using System;

namespace AI.Domain.Auth
{
    /// <summary>
    /// The scope a JWT is issued for. A login by access token asks for the agent, client and
    /// plug-in scopes together, which is the scope that checks access by the access token.
    /// </summary>
    [Flags]
    public enum AuthScope
    {
        None = 0,
        Internal = 1 << 0,
        Application = 1 << 1,
        Desktop = 1 << 2,
        RefreshApplication = 1 << 3,
        RefreshApplicationLongExpire = 1 << 4,
        RefreshDesktop = 1 << 5,
        RefreshDesktopLongExpire = 1 << 6,
        FusAgent = 1 << 7,
        FlusClient = 1 << 8,
        Plugin = 1 << 9,
        CheckAccessByAccessToken = FusAgent | FlusClient | Plugin
    }
}
