/*
 * Common contract for entities exposing a readable and writable Name.
 */
namespace AI.Enterprise.Contracts.Entities
{
	public interface IHasNameEntity
	{
		string Name { get; set; }
	}
}
