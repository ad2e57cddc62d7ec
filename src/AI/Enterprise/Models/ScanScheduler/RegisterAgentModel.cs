/*
 * Registration request of a scan agent; the class has no members.
 */
namespace AI.Enterprise.Models.ScanScheduler
{
    public class RegisterAgentModel
    {
    }
}
