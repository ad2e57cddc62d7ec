/*
 * Report filter bits for confirmation states, one bit each; All is 1 | 2 | 4 | 8, which is 15.
 */
using System;

namespace AI.Domain.Report.Filter
{
    [Flags]
    public enum FilterConfirmationStatus
    {
        None = 0,
        Undefined = 1,
        Confirmed = 2,
        ConfirmedAuto = 4,
        Rejected = 8,
        All = Undefined | Confirmed | ConfirmedAuto | Rejected
    }
}
