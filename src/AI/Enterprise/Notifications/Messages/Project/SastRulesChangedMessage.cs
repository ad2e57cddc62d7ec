/*
 * Broadcast notification that the SAST rules for one ScanAppType changed, carrying an int rules
 * hash from the sender. Its constructors follow the same split as the other messages: a fresh id
 * for new messages, the received id when deserializing.
 */
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Messages.DataContracts.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Notifications.Messages.Project
{
    [MessagePackObject]
    public sealed class SastRulesChangedMessage : BroadcastMessage
    {
        public SastRulesChangedMessage(ScanAppType type, int rulesHashcode)
            : this(Guid.NewGuid(), type, rulesHashcode)
        {
        }

        [JsonConstructor]
        [SerializationConstructor]
        public SastRulesChangedMessage(Guid id, ScanAppType type, int rulesHashcode)
            : base(id)
        {
            Type = type;
            RulesHashcode = rulesHashcode;
        }
        
        /// <summary>
        /// JSON writes this enum by member name, so renaming a member breaks JSON readers.
        /// MessagePack ignores this converter and uses its own enum encoding.
        /// </summary>
        [Key(1)]
        [JsonConverter(typeof(StringEnumConverter))]
        public ScanAppType Type { get; }
        
        [Key(2)]
        public int RulesHashcode { get; }
    }
}
