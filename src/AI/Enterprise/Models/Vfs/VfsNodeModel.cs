/*
 * One file of the tree: its relative and physical paths and a removed flag.
 */
namespace AI.Enterprise.Models.Vfs
{
    public class VfsNodeModel
    {
        public string RelativePath { get; set; }

        public string PhysicalPath { get; set; }

        public bool IsRemoved { get; set; }
    }
}
