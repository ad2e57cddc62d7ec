/*
 * Immutable record of one project stage: its id, name, optional policy state and scan progress.
 * The properties are get-only, so Json.NET fills them through the JsonConstructor, matching
 * parameters to properties by name.
 */
using Messages.DataContracts.Enums;
using Messages.DataContracts;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace AI.Enterprise.Contracts.Model
{
    public class ProjectStageModel
    {
        public Guid Id { get; }

        public string Name { get; }

        /// <summary>
        /// Null is allowed here; a set value is written as the enum member name.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public PolicyState? PolicyState { get; }

        public ScanProgressModel Progress { get; }

        [JsonConstructor]
        public ProjectStageModel(Guid id, string name, PolicyState? policyState, ScanProgressModel progress)
        {
            Id = id;
            Name = name;
            PolicyState = policyState;
            Progress = progress;
        }
    }
}
