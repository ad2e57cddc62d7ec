/*
 * Groups a scan result's Guid with its progress and project in one plain object that has no
 * serialization attributes.
 */
using AI.Enterprise.Contracts;
using AI.Enterprise.Models.Project;
using AI.Enterprise.Models.ScanScheduler;
using System;

namespace AI.Enterprise.Models.Scan
{
    public class ActiveScanModel
    {
        public Guid ScanResultId { get; set; }

        public ScanProgressModel Progress { get; set; }

        public ProjectModel Project { get; set; }
    }
}
