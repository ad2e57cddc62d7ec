/*
 * Bundles a running scan's result id, its progress and a light project record into one model.
 */
using AI.Domain.Scan;
using System;
using Messages.DataContracts;

namespace AI.Enterprise.Contracts.Model
{
    public class ActiveScanModel
    {
        public Guid ScanResultId { get; set; }

        public ScanProgress Progress { get; set; }

        public ProjectLight Project { get; set; }
    }
}
