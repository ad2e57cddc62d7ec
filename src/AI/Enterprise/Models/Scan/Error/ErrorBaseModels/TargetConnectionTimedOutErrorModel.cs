/*
 * Adds no members to ErrorBaseModel; only the subclass type distinguishes a timed-out target
 * connection.
 */
using AI.Enterprise.Models.Scan.Error;
using AI.Enterprise.Models.Scan.Error.ErrorBaseModels;
using System.Xml.Serialization;

namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels
{
    public class TargetConnectionTimedOutErrorModel : ErrorBaseModel
    {
        public TargetConnectionTimedOutErrorModel()
        {
        }
    }
}
