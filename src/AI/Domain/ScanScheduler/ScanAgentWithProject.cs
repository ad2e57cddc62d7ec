/*
 * ScanAgent extended with the project's name and an optional scan progress.
 */
using AI.Domain.Scan;
using System;

namespace AI.Domain.ScanScheduler;

public class ScanAgentWithProject : ScanAgent
{
    public string ProjectName { get; set; }
    public ScanProgress? Progress { get; set; }
}
