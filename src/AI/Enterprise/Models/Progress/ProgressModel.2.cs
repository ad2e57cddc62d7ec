/*
 * Immutable progress report holding a stage name, an optional substage name and a byte value,
 * serialized with MessagePack by integer keys 0–2. The shorter constructors all delegate to the
 * three-argument one, passing null or 0 for the omitted parts.
 */
using MessagePack;
using System;

namespace AI.Enterprise.Models.Progress;

[MessagePackObject]
public class ProgressModel
{
  public ProgressModel(string? stage, string? subStage, byte value)
  {
    // Names are trimmed, so " Build " becomes "Build", and a null name stays null.
    Stage = stage?.Trim();
    SubStage = subStage?.Trim();
    Value = value;
  }

  public ProgressModel(string? stage, byte value)
    : this(stage, null, value)
  {
  }

  public ProgressModel(string? stage)
    : this(stage, null, 0)
  {
  }

  public ProgressModel(byte value)
    : this(null, null, value)
  {
  }

  /// <summary>
  ///   Current stage name
  /// </summary>
  [Key(0)]
  public string? Stage { get; }

  /// <summary>
  ///   Current substage name
  /// </summary>
  [Key(1)]
  public string? SubStage { get; }

  /// <summary>
  ///   Progress value
  /// </summary>
  [Key(2)]
  public byte Value { get; }
}
