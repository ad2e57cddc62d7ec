/*
 * Value type that records a scan's Stage, an optional SubStage label and an int Value. MessagePack
 * stores it with integer keys, and Json.NET writes Stage as its enum name. Equality and hashing
 * both use all three fields, so two progress values are equal only when stage, value and sub-stage
 * all match.
 */
#nullable enable

using System;
using System.Runtime.CompilerServices;
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using AI.Common;
using AI.Domain.Scan.Enums;

namespace AI.Domain.Scan;

[MessagePackObject]
public struct ScanProgress : IEquatable<ScanProgress>
{
    [Key(0)]
    [JsonConverter(typeof(StringEnumConverter))]
    public Stage Stage { get; }

    [Key(1)]
    public string? SubStage { get; }

    [Key(2)]
    public int Value { get; }

    /// <summary>
    /// Both serializers must build the struct through this constructor, because the properties are
    /// get-only.
    /// </summary>
    [JsonConstructor]
    [SerializationConstructor]
    public ScanProgress(Stage stage, string? subStage, int value)
    {
        Stage = stage;
        SubStage = subStage;
        Value = value;
    }

    /// <summary>
    /// Leaves SubStage null.
    /// </summary>
    public ScanProgress(Stage stage, int value) : this(stage, null, value)
    {
    }

    /// <summary>
    /// Leaves SubStage null and Value 0.
    /// </summary>
    public ScanProgress(Stage stage) : this(stage, null, 0)
    {
    }

    /// <summary>
    /// Each preset builds a fresh value with Value 0 on every access. IgnoreMember keeps the
    /// presets out of the MessagePack payload.
    /// </summary>
    [IgnoreMember]
    public static ScanProgress Initialize => new(Stage.Initialize, 0);
    [IgnoreMember]
    public static ScanProgress Done => new(Stage.Done, 0);
    [IgnoreMember]
    public static ScanProgress Failed => new(Stage.Failed, 0);
    [IgnoreMember]
    public static ScanProgress Aborted => new(Stage.Aborted, 0);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool operator ==(ScanProgress a, ScanProgress b)
    {
        return a.Equals(b);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool operator !=(ScanProgress a, ScanProgress b)
    {
        return !(a == b);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public override int GetHashCode()
    {
        var hash = new AI.Common.HashCode(1837830969);
        hash = hash.Add((int)Stage);
        hash = hash.Add(Value);
        // The ordinal comparer matches the ordinal == comparison in Equals, so values that are
        // equal also hash alike.
        return (int)hash.Add(SubStage, StringComparer.Ordinal);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public override bool Equals(object? obj)
    {
        if (obj is ScanProgress scanProgress)
        {
            return Equals(scanProgress);
        }

        return false;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public bool Equals(ScanProgress other)
    {
        return Stage == other.Stage
               && Value == other.Value
               && SubStage == other.SubStage;
    }
}
