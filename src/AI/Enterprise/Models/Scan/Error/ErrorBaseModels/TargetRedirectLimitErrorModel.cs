/*
 * Adds no members to ErrorBaseModel; only the subclass type marks a reached redirect limit.
 */
using AI.Enterprise.Models.Scan.Error;
using AI.Enterprise.Models.Scan.Error.ErrorBaseModels;

namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels
{
    public class TargetRedirectLimitErrorModel : ErrorBaseModel
    {

        public TargetRedirectLimitErrorModel()
        {
        }
    }
}
