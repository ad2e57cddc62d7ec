/*
 * A request to start a scan of a given type, with extra key-value parameters.
 */
using System.Collections.Generic;
using Messages.DataContracts.Enums;

namespace AI.Enterprise.Models.ScanScheduler
{
    public class StartScanModel
    {
        public ScanType ScanType { get; set; }

        public IReadOnlyCollection<KeyValuePair<string, string>> AdditionalParameters { get; set; }
    }
}
