/*
 * Name and description shared by the branch models deriving from it.
 */
namespace AI.Domain.Branch
{
    public class BranchBase
    {
        public string Name { get; set; }

        public string Description { get; set; }
    }
}
