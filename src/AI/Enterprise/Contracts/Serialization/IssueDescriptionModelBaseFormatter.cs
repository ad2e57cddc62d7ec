/*
 * A MessagePack formatter handles the abstract issue description base. On read, it peeks at the
 * issue type stored in the object's array, then hands the untouched reader to the generated
 * formatter for the matching concrete class. On write, it picks the formatter from the value's
 * IssueType. Those formatters are built once in the static constructor. An issue type must appear
 * both in the dictionary and in the switch statements, or reading and writing throw.
 */
using System;
using System.Collections.Generic;
using MessagePack;
using MessagePack.Formatters;
using MessagePack.Resolvers;
using Messages.DataContracts.Enums;

namespace AI.Enterprise.Contracts.Serialization
{
    internal sealed class IssueDescriptionModelBaseFormatter : IMessagePackFormatter<Model.IssueDescriptionModelBase>
    {
        /// <summary>
        /// Maps each supported IssueType to the formatter for its concrete class. It is filled once
        /// in the static constructor and only read after that.
        /// </summary>
        private static readonly Dictionary<IssueType, IMessagePackFormatter> _formatters;

        static IssueDescriptionModelBaseFormatter()
        {
            // DynamicObjectResolver builds this formatter from the class's MessagePack attributes.
            // The five non-fingerprint types share this one instance.
            var defaultIssueDescriptionFormatter = DynamicObjectResolver.Instance.GetFormatter<Model.IssueDescriptionModel>();

            _formatters = new Dictionary<IssueType, IMessagePackFormatter>
            {
                { IssueType.Stack, defaultIssueDescriptionFormatter },
                { IssueType.Heap, defaultIssueDescriptionFormatter },
                { IssueType.Pointer, defaultIssueDescriptionFormatter },
                { IssueType.Memory, defaultIssueDescriptionFormatter },
                { IssueType.Null, defaultIssueDescriptionFormatter },
                { IssueType.Fingerprint, DynamicObjectResolver.Instance.GetFormatter<Model.FingerprintIssueDescriptionModel>() }
            };
        }

        public Model.IssueDescriptionModelBase Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.IsNil)
                return null;

            // The peek reader is a separate copy, so reading from it leaves the main reader at the
            // start of the object for the concrete formatter.
            var peekReader = reader.CreatePeekReader();

            // The code expects an array whose element 1 holds the issue type. It reads the header,
            // skips element 0 and then reads element 1.
            peekReader.ReadArrayHeader();
            peekReader.Skip();

            // The cast to byte keeps only the low 8 bits, so a stored 260 would be read as 4.
            var issueType = (IssueType)(byte)peekReader.ReadInt32();

            // An issue type with no dictionary entry, or one without a case below, falls through
            // to the throw.
            if (_formatters.TryGetValue(issueType, out var formatter))
            {
                switch (issueType)
                {
                    case IssueType.Stack:
                    case IssueType.Heap:
                    case IssueType.Pointer:
                    case IssueType.Memory:
                    case IssueType.Null:
                        return Deserialize<Model.IssueDescriptionModel>(formatter, ref reader, options);

                    case IssueType.Fingerprint:
                        return Deserialize<Model.FingerprintIssueDescriptionModel>(formatter, ref reader, options);
                }
            }

            throw new Exception($"Can't find formatter for \"{issueType}\" issue description model.");
        }

        public void Serialize(ref MessagePackWriter writer, Model.IssueDescriptionModelBase value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            // A value whose IssueType has no entry or no case below reaches the throw.
            if (_formatters.TryGetValue(value.IssueType, out var formatter))
            {
                switch (value.IssueType)
                {
                    case IssueType.Stack:
                    case IssueType.Heap:
                    case IssueType.Pointer:
                    case IssueType.Memory:
                    case IssueType.Null:
                        Serialize<Model.IssueDescriptionModel>(formatter, ref writer, value, options);
                        return;

                    case IssueType.Fingerprint:
                        Serialize<Model.FingerprintIssueDescriptionModel>(formatter, ref writer, value, options);
                        return;
                }
            }

            throw new Exception($"Can't find formatter for \"{value.IssueType}\" issue description model.");
        }

        /// <summary>
        /// Casts the stored non-generic formatter to the generic interface of T; the cast throws if
        /// the entry was built for another class.
        /// </summary>
        private T Deserialize<T>(IMessagePackFormatter formatter, ref MessagePackReader reader, MessagePackSerializerOptions options)
            where T : Model.IssueDescriptionModelBase
        {
            return ((IMessagePackFormatter<T>)formatter).Deserialize(ref reader, options);
        }

        /// <summary>
        /// The cast (T)value throws when the object's runtime class does not match the class chosen
        /// from its IssueType.
        /// </summary>
        private void Serialize<T>(IMessagePackFormatter formatter, ref MessagePackWriter writer, Model.IssueDescriptionModelBase value, MessagePackSerializerOptions options)
            where T : Model.IssueDescriptionModelBase
        {
            ((IMessagePackFormatter<T>)formatter).Serialize(ref writer, (T)value, options);
        }
    }
}
