/*
 * Settings of a black-box scan of a site: its level, whether certificates are checked, its scope,
 * extra request headers, sign-in, proxy, and the listed addresses to exclude and to allow.
 * SetDefaults does not create this section when it is missing.
 */
using System.Collections.Generic;
using AI.Domain.ScanSettings.BlackBox;
using AI.Domain.ScanSettings.BlackBox.Enums;

namespace Messages.DataContracts.ScanSettings.Settings
{
    public class BlackBoxSettings
    {
        public BlackBoxScanLevel Level { get; set; }
        public bool SslCheck { get; set; }
        public ScanScope ScanScope { get; set; }

        /// <summary>
        /// Each header is a pair: element 0 is the name, element 1 the value.
        /// </summary>
        public List<string[]> CustomHeaders { get; set; }
        public BlackBoxAuthentication Authentication { get; set; }
        public BlackBoxProxySettings ProxySettings { get; set; }
        public IReadOnlyCollection<BlackBoxAddress> BlackListedAddresses { get; set; }
        public IReadOnlyCollection<BlackBoxAddress> WhiteListedAddresses { get; set; }
    }
}
