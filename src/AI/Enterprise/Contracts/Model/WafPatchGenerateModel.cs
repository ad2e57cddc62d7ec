/*
 * Request data for generating a WAF patch: an issue filter, a UseFilters flag, and the scan
 * result, project and locale ids.
 */
using System;
using Messages.DataContracts;

namespace AI.Enterprise.Contracts.Model
{
    public class WafPatchGenerateModel
    {
        public IssuesFilter Filters { get; set; }
        public bool UseFilters { get; set; }
        public Guid ScanResultId { get; set; }
        public Guid ProjectId { get; set; }
        public string LocaleId { get; set; }
    }
}
