/*
 * Report filter bits by issue level; All is 1 | 2 | 4 | 8, which is 15.
 */
using System;

namespace AI.Domain.Report.Filter
{
    [Flags]
    public enum FilterLevel
    {
        None = 0,
        High = 1,
        Medium = 2,
        Low = 4,
        Potential = 8,
        All = High | Medium | Low | Potential
    }
}
