/*
 * Extends the common report request with the user's report parameters and a session id.
 */
using System;

namespace AI.Enterprise.Contracts.Report
{
    public class ReportGenerateModel : BaseReportGenerateModel
    {
        public UserReportParametersBaseModel Parameters { get; set; }
        public Guid SessionId { get; set; }
    }
}
