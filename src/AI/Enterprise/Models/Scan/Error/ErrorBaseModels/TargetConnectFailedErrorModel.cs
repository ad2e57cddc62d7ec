/*
 * Adds no members; only the type marks this error kind.
 */
namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels
{
    public class TargetConnectFailedErrorModel : ErrorBaseModel
    {
        public TargetConnectFailedErrorModel()
        {
        }
    }

}
