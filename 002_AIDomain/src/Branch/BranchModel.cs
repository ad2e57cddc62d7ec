namespace AI.Domain.Branch
{
    public class BranchModel : BranchBase
    {
    }
}
