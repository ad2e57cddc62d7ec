/*
 * Request data for scheduling a scan: the scan result, the scan type and a map of extra string
 * parameters.
 */
using System.Collections.Generic;
using Messages.DataContracts;
using Messages.DataContracts.Enums;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Contracts.Model
{
	public class ScheduleScanModel
    {
        public ScanResult ScanResult { get; set; }
        
        public ScanType ScanType { get; set; }
        
        public IDictionary<string, string> AdditionalParameters { get; set; }
	}
}
