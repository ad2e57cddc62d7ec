/*
 * Result of checking out a branch; the class carries no data.
 */
namespace AI.Enterprise.Models.Branch
{
    public class VcsBranchCheckoutResultModel
    {
    }
}
