/*
 * Result type with no members; it carries no data about the checkout.
 */
namespace AI.Domain.Branch
{
    public class VcsBranchCheckoutResult
    {
    }
}
