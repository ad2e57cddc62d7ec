/*
 * Kinds of project; the enum declares no named values.
 */
namespace AI.Enterprise.Models.Project
{
    public enum ProjectType
    {
    }
}
