/*
 * A tag given by its type and its text value.
 */
using AI.Domain.Tags;

namespace AI.Enterprise.Models.Tags
{
    public class TagModel
    {
        public TagType Type { get; set; }

        public string Value { get; set; }
    }
}
