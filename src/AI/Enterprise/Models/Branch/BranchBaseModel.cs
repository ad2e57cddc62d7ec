/*
 * Name and free-text description of a branch, without its id.
 */
namespace AI.Enterprise.Models.Branch
{
    public class BranchBaseModel
    {
        public string Name { get; set; }

        public string Description { get; set; }
    }
}
