/*
 * Holds the request fields shared by report generation: an optional scan result, the project and a
 * locale id.
 */
using System;

namespace AI.Enterprise.Contracts.Report
{
    public class BaseReportGenerateModel
    {
        public Guid? ScanResultId { get; set; }

        public Guid ProjectId { get; set; }

        public string LocaleId { get; set; }
    }
}
