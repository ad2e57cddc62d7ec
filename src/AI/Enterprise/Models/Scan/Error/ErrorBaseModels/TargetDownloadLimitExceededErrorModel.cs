/*
 * Adds no members to ErrorBaseModel; only the subclass type marks an exceeded download limit.
 */
using AI.Enterprise.Models.Scan.Error;
using AI.Enterprise.Models.Scan.Error.ErrorBaseModels;

namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels
{
    public class TargetDownloadLimitExceededErrorModel : ErrorBaseModel
    {
        public TargetDownloadLimitExceededErrorModel()
        {
        }
    }
}
