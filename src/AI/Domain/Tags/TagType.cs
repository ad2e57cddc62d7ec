/*
 * The kind of a Tag, which decides what its Value holds.
 */
namespace AI.Domain.Tags
{
    public enum TagType
    {
        Environment,
        Operating_system
    }
}
