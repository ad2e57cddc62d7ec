using System;

namespace Messages.DataContracts.PmTaint
{
    /// <summary>
    /// Languages of a scan as the scan engine takes them, combined as flags.
    /// </summary>
    [Flags]
    public enum ProgrammingLanguages
    {
        None = 0,
        CSharp = 1 << 0,
        VbNet = 1 << 1,
        JsaDotNet = 1 << 2,
        Java = 1 << 3,
        JavaScript = 1 << 4,
        Go = 1 << 5,
        Php = 1 << 6,
        Python = 1 << 7,
        Ruby = 1 << 8,
        PYGREP = 1 << 9
    }
}
