/*
 * Checks whether all bits of one flag are set in an options value. None is always contained.
 */
using System.Runtime.CompilerServices;

namespace AI.Enterprise.Contracts;

public static class InvokeOptionsExtension
{
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool Contains(this InvokeOptions options, InvokeOptions option) => (options & option) == option;
}
