using System;

namespace Messages.DataContracts.PmTaint
{
    [Flags]
    public enum ProgrammingLanguages
    {
    }
}
