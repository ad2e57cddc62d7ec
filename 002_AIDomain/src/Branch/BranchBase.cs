namespace AI.Domain.Branch
{
    public class BranchBase
    {
    }
}
