/*
 * Report filter bits for suppressed and unsuppressed issues; All is 3.
 */
using System;

namespace AI.Domain.Report.Filter
{
    [Flags]
    public enum FilterSuppressStatus
    {
        None = 0,
        Suppressed = 1,
        Unsuppressed = 2,
        All = Suppressed | Unsuppressed
    }
}
