using AI.Domain.Scan;
using Messages.DataContracts;

namespace AI.Enterprise.Contracts
{
    /// <summary>
    /// Agent row joined with its current project's name and progress.
    /// </summary>
    public class ScanAgentWithProjectEntity : ScanAgentEntity
    {
        #region Properties
        public string ProjectName { get; set; }

        /// <summary>
        /// Can be null in many cases
        /// </summary>
        public ScanProgress? Progress { get; set; }
        #endregion Properties
    }
}
