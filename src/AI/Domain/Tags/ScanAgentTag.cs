using MessagePack;

using System;

namespace AI.Domain.Tags
{
    /// <summary>
    /// This class represents the grouping of ScanAgent (using the ScanAgent ID) and Tag in a ScanAgentTag.
    /// It consolidates them into one object, making it easier to work with ScanAgentTags.
    /// </summary>
    [MessagePackObject()]
    public class ScanAgentTag
    {
        /// <summary>
        /// This property represents the ID of the ScanAgent associated with the ScanAgentTag object.
        /// </summary>
        /// <value>The scanAgentId property should be a GUID.</value>
        [Key("scanAgentId")]
        public Guid ScanAgentId { get; set; }
        /// <summary>
        /// This property represents the Tag associated with the ScanAgentTag object.
        /// </summary>
        /// <value>The tag property should be of type Tag.</value>
        [Key("tag")]
        public Tag Tag { get; set; }
    }
}
