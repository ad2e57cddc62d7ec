/*
 * Declares RepositoryType as an enum with no named members, so only casts give it values.
 */
namespace Messages.DataContracts.Enums
{
    public enum RepositoryType
    {
    }
}
