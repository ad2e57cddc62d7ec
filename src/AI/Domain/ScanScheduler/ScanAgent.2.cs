/*
 * Mutable record of a scan agent: its id, status, name, version, registration and last-activity
 * times, the nullable scan result and project ids it is linked to, and its tags.
 */
using AI.Domain.Scan;
using AI.Domain.Tags;
using System;
using System.Collections.Generic;

namespace AI.Domain.ScanScheduler;

public class ScanAgent
{
    public Guid Id { get; set; }
    public ScanAgentStatusType StatusType { get; set; }
    public string Name { get; set; }
    public string Version { get; set; }
    public DateTime RegisteredDateTime { get; set; }
    public DateTime LastActiveDateTime { get; set; }
    public Guid? ScanResultId { get; set; }
    public Guid? ProjectId { get; set; }
    public List<Tag> Tags { get; set; }

    /// <summary>
    /// MemberwiseClone copies field values only, so the copy shares the same Tags list. Changing
    /// that list through either object affects both.
    /// </summary>
    public ScanAgent ShallowCopy()
    {
        return (ScanAgent)this.MemberwiseClone();
    }
}
