using Newtonsoft.Json.Converters;
using Newtonsoft.Json;
using System;
using MessagePack;

namespace AI.Domain.Tags
{
    /// <summary>
    /// This class represents the grouping of Project and Tag in a Project Constraint.
    /// It consolidates them into one object, making it easier to work with Project Constraints.
    /// </summary>
    public class ProjectConstraint
    {
        /// <summary>
        /// This property represents the ProjectId of the Project associated with the Constraint.
        /// </summary>
        /// <value>The project's ID should be of type Guid.</value>
        public Guid ProjectId { get; set; }
        /// <summary>
        /// This property represents the Tag object associated with the Constraint.
        /// </summary>
        /// <value>The tag's property should be of type Tag.</value>
        public Tag Tag { get; set; }
    }
}
