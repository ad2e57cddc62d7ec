/*
 * Describes a registered scan agent for storage and MessagePack: its identity, status,
 * registration time and last activity time. Optional scan result, project, project name and
 * progress fields may be null. All keys are strings, so serialized agents are maps keyed by those
 * names.
 */
using AI.Domain.Scan;
using System;
using AI.Enterprise.Contracts.Entities;
using MessagePack;
using Messages.DataContracts;

namespace AI.Enterprise.Contracts
{
    [MessagePackObject]
    public class ScanAgent : Entity
    {
        [Key("id")]
        public Guid Id { get; set; }
        
        [Key("statusType")]
        public ScanAgentStatusType StatusType { get; set; }
        
        [Key("agentName")]
        public string AgentName { get; set; }
        
        [Key("registeredDateTime")]
        public DateTime RegisteredDateTime { get; set; }
        
        [Key("lastActiveDateTime")]
        public DateTime LastActiveDateTime { get; set; }
        
        [Key("scanResultId")]
        public Guid? ScanResultId { get; set; }

        [Key("projectId")]
        public Guid? ProjectId { get; set; }

        [Key("projectName")]
        public string ProjectName { get; set; }

        [Key("progress")]
        public ScanProgress? Progress { get; set; }
    }
}
