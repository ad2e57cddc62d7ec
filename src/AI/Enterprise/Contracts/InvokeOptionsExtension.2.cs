/*
 * Flag test that is true only when every bit of option is set, so None always passes.
 */
using System.Runtime.CompilerServices;

namespace AI.Enterprise.Contracts;

public static class InvokeOptionsExtension
{
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool Contains(this InvokeOptions options, InvokeOptions option) => (options & option) == option;
}
