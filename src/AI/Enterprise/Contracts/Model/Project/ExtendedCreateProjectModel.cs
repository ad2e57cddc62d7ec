/*
 * Model for creating a project that declares no members of its own.
 */
namespace AI.Enterprise.Contracts.Model.Project
{
    public class ExtendedCreateProjectModel
    {
    }
}
