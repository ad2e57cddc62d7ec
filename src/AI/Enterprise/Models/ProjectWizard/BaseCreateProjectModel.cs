/*
 * Base of the project creation requests; it declares no members itself.
 */
namespace AI.Enterprise.Models.ProjectWizard
{
    public class BaseCreateProjectModel
    {
    }
}
