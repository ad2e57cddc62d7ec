/*
 * Byte-sized two-value enum; by default numbering All is 0 and Any is 1.
 */
namespace AI.Enterprise.Contracts.Clients
{
    public enum ComparisonType : byte
    {
        All,
        Any
    }
}
