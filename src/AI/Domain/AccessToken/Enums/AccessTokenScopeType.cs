/*
 * Flag set of access token uses; values combine bitwise, None is empty.
 */
using System;

namespace AI.Domain.AccessToken.Enums
{
    [Flags]
    public enum AccessTokenScopeType
    {
        None = 0,
        LightClientAndPlugins = 1,
        ScanAgent = 2
    }
}
