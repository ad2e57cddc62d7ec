/*
 * Branch model type that adds no members to BranchModel.
 */
namespace AI.Domain.Branch
{
    public class BranchWithProjectInfo : BranchModel
    {
    }
}
