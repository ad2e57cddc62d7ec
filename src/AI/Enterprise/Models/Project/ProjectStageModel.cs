using AI.Enterprise.Contracts;
using AI.Enterprise.Models.ScanScheduler;
using Messages.DataContracts.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace AI.Enterprise.Models.Project;

/// <summary>
/// Read-only snapshot of a project and its current scan progress.
/// </summary>
public class ProjectStageModel
{
  /// <summary>
  ///   Project identifier    
  /// </summary>
  public Guid Id { get; }

  /// <summary>
  ///   Project name    
  /// </summary>
  public string Name { get; }

  /// <summary>
  ///   Policy state
  /// </summary>
  [JsonConverter(typeof(StringEnumConverter))]
  public PolicyState? PolicyState { get; }

  /// <summary>
  ///   Scan progress model. Current stage can be got from Progress.Stage
  /// </summary>
  public ScanProgressModel Progress { get; }

  /// <summary>
  /// The serializer fills the get-only properties through this constructor, so parameter names must
  /// match the properties.
  /// </summary>
  [JsonConstructor]
  public ProjectStageModel(Guid id, string name, PolicyState? policyState, ScanProgressModel progress)
  {
    Id = id;
    Name = name;
    PolicyState = policyState;
    this.Progress = progress;
  }
}
