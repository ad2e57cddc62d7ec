/*
 * Report filter bits by scan mode, one bit each; All combines the four into 15.
 */
using System;

namespace AI.Domain.Report.Filter
{
    [Flags]
    public enum FilterScanMode
    {
        None = 0,
        EntryPoint = 1,
        PublicMethod = 2,
        WebMethod = 4,
        Hotspot = 8,
        All = EntryPoint | PublicMethod | WebMethod | Hotspot
    }
}
