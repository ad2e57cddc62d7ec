/*
 * Request data for generating a report: user report parameters, an issue filter, and the scan
 * result, project and locale to use.
 */
using System;
using Messages.DataContracts;
using AI.Domain.Report;

namespace AI.Enterprise.Contracts.Model
{
    public class ReportGenerateModel
    {
        public UserReportParameters Parameters { get; set; }
        
		public IssuesFilter Filters { get; set; }
        
		public Guid ScanResultId { get; set; }
        
		public Guid ProjectId { get; set; }
        
		public string LocaleId { get; set; }
    }
}
