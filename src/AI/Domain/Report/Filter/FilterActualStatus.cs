/*
 * Report filter bits for new and old issues; All is New | Old, which is 3.
 */
using System;

namespace AI.Domain.Report.Filter
{
    [Flags]
    public enum FilterActualStatus
    {
        None = 0,
        New = 1,
        Old = 2,
        All = New | Old
    }
}
