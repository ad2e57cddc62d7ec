/*
 * The black-box switches sent to telemetry, without headers, credentials, proxy or addresses.
 */
using AI.Domain.ScanSettings.BlackBox.Enums;

namespace Messages.DataContracts.Telemetry
{
    public class BlackBoxSettingsTelemetry
    {
        public BlackBoxScanLevel Level { get; set; }

        public bool SslCheck { get; set; }

        public ScanScope ScanScope { get; set; }
    }
}
