/*
 * Immutable progress report serialized by MessagePack under integer keys 0 to 2. Every shorter
 * constructor forwards to the three-argument one, which trims stage and sub-stage and keeps null
 * as null; omitted values become 0.
 */
using MessagePack;

namespace AI.Enterprise.Models.Progress;

[MessagePackObject]
public class ProgressModel
{
    public ProgressModel(string stage, string subStage, byte value)
    {
        Stage = stage?.Trim();
        SubStage = subStage?.Trim();
        Value = value;
    }
    
    public ProgressModel(string stage, byte value) : this(stage, subStage: null, value)
    { }
    
    public ProgressModel(string stage) : this(stage, subStage: null, value: 0)
    { }

    public ProgressModel(byte value) : this(stage: null, subStage: null, value)
    { }

    [Key(0)]
    public string Stage { get; }

    [Key(1)]
    public string SubStage { get; }

    [Key(2)]
    public byte Value { get; }
}
