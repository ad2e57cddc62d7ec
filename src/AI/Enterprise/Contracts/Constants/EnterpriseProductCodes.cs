/*
 * Holds two product code strings as const, which callers inline at compile time.
 */
namespace AI.Enterprise.Contracts.Constants
{
    public static class EnterpriseProductCodes
    {
        public const string Agent = "aic";
        public const string Aisa = "aisa";
    }
}
