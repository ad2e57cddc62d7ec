/*
 * A scan task for an agent; the class declares no members.
 */
namespace AI.Enterprise.Models.ScanScheduler
{
    public class ScanTaskModel
    {
    }
}
