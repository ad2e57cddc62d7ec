/*
 * The name, version and operating system that an agent reports about itself.
 */
namespace AI.Enterprise.Models.ScanScheduler
{
    public class ScanAgentInfoModel
    {
        public string Name { get; set; }

        public string Version { get; set; }

        public string OperatingSystem { get; set; }
    }
}
