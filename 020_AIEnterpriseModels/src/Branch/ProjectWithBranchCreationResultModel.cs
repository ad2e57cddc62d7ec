namespace AI.Enterprise.Models.Branch
{
    public class ProjectWithBranchCreationResultModel
    {
    }
}
