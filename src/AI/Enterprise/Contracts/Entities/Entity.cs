/*
 * Abstract base class for entities that declares no members of its own.
 */
namespace AI.Enterprise.Contracts.Entities
{
    public abstract class Entity
    {
    }
}
