/*
 * Defines constant product code strings shared across the enterprise code.
 */
namespace AI.Enterprise.Contracts.Constants
{
    public static class EnterpriseProductCodes
    {
        public const string Agent = "aic";
        public const string Aisa = "aisa";
    }
}
