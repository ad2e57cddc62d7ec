/*
 * MessagePack formatter that picks the concrete issue description class from its issue type. A
 * static table holds a dynamic formatter for each type. Deserialize peeks at the array's second
 * element to learn the type without moving the real reader, then lets the matching formatter read
 * the whole value. Serialize looks up the value's own IssueType. A type must appear both in the
 * table and in the switch, or the call throws.
 */
using AI.Enterprise.Models.IssueDescription;

using MessagePack;
using MessagePack.Formatters;
using MessagePack.Resolvers;

using Messages.DataContracts.Enums;

using System;
using System.Collections.Generic;

namespace AI.Enterprise.Models.Serialization.MessagePackFormatters
{
    [Obsolete]
    internal sealed class IssueDescriptionModelBaseFormatter : IMessagePackFormatter<IssueDescriptionModelBase>
    {
        /// <summary>
        /// Six entries, five of which share the IssueDescriptionModel formatter; SourceFingerprint
        /// alone uses FingerprintIssueDescriptionModel.
        /// </summary>
        private static readonly Dictionary<IssueType, IMessagePackFormatter> _formatters = new()
        {
            { IssueType.WhiteBox, DynamicObjectResolver.Instance.GetFormatter<IssueDescriptionModel>() },
            { IssueType.BlackBox, DynamicObjectResolver.Instance.GetFormatter<IssueDescriptionModel>() },
            { IssueType.SourceComposition, DynamicObjectResolver.Instance.GetFormatter<IssueDescriptionModel>() },
            { IssueType.SourceFingerprint, DynamicObjectResolver.Instance.GetFormatter<FingerprintIssueDescriptionModel>() },
            { IssueType.PackageComposition, DynamicObjectResolver.Instance.GetFormatter<IssueDescriptionModel>() },
            { IssueType.WebSiteComposition, DynamicObjectResolver.Instance.GetFormatter<IssueDescriptionModel>() }
        };


        public IssueDescriptionModelBase Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.IsNil)
            {
                return null;
            }

            // The peek reader is a copy, so reading through it leaves the position of reader
            // unchanged for the full read below.
            var peekReader = reader.CreatePeekReader();
            // Array header 4
            // Id 1
            peekReader.ReadArrayHeader();
            // Skips the first element, whatever its encoded type.
            peekReader.Skip();
            // IssueType 2
            var issueType = (IssueType)(byte)peekReader.ReadInt32();

            if (_formatters.TryGetValue(issueType, out var formatter))
            {
                switch (issueType)
                {
                    case IssueType.WhiteBox:
                    case IssueType.BlackBox:
                    case IssueType.SourceComposition:
                    case IssueType.PackageComposition:
                    case IssueType.WebSiteComposition:
                        // The original reader, still at the array start, is handed to the typed
                        // formatter, which consumes the whole value.
                        return Deserialize<IssueDescriptionModel>(formatter, ref reader, options);
                    case IssueType.SourceFingerprint:
                        return Deserialize<FingerprintIssueDescriptionModel>(formatter, ref reader, options);
                }
            }

            throw new Exception($"Can't find formatter for \"{issueType}\" issue description model.");
        }

        public void Serialize(ref MessagePackWriter writer, IssueDescriptionModelBase value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            if (_formatters.TryGetValue(value.IssueType, out var formatter))
            {
                switch (value.IssueType)
                {
                    case IssueType.WhiteBox:
                    case IssueType.BlackBox:
                    case IssueType.SourceComposition:
                    case IssueType.PackageComposition:
                    case IssueType.WebSiteComposition:
                        // The value is cast to the chosen class, so its runtime class must be that
                        // class or derive from it; otherwise an InvalidCastException follows.
                        Serialize<IssueDescriptionModel>(formatter, ref writer, value, options);
                        return;
                    case IssueType.SourceFingerprint:
                        Serialize<FingerprintIssueDescriptionModel>(formatter, ref writer, value, options);
                        return;
                }
            }

            throw new Exception($"Can't find formatter for \"{value.IssueType}\" issue description model.");
        }


        /// <summary>
        /// Casts the untyped table entry back to its generic interface so the typed Deserialize can
        /// be called with the reader by reference.
        /// </summary>
        private T Deserialize<T>(IMessagePackFormatter formatter, ref MessagePackReader reader, MessagePackSerializerOptions options)
            where T : IssueDescriptionModelBase
            => ((IMessagePackFormatter<T>)formatter).Deserialize(ref reader, options);

        private void Serialize<T>(IMessagePackFormatter formatter,
            ref MessagePackWriter writer, IssueDescriptionModelBase value, MessagePackSerializerOptions options)
            where T : IssueDescriptionModelBase
            => ((IMessagePackFormatter<T>)formatter).Serialize(ref writer, (T)value, options);
    }
}
