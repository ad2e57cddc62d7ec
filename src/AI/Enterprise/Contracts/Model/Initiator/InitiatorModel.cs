/*
 * Describes who started an action: its type (written to JSON as the enum name), id, name, optional
 * email and login, and a related entity id.
 */
using System;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Contracts.Model.Initiator
{
    public class InitiatorModel
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public InitiatorType Type { get; set; }

        public Guid Id { get; set; }

        public string Name { get; set; } = null!;

        public string? Email { get; set; }

        public string? Login { get; set; }

        /// <summary>
        /// Shared instance with only Type set to System; every other member keeps its default, so
        /// Name is null.
        /// </summary>
        public static InitiatorModel System = new InitiatorModel
        {
            Type = InitiatorType.System
        };

        public Guid RelatedEntityId { get; set; }
    }
}
