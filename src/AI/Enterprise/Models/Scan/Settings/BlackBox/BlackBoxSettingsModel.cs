/*
 * Extends the base black-box settings with an "isActive" flag.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Scan.Settings.BlackBox
{
    public class BlackBoxSettingsModel : BlackBoxSettingsBaseModel
    {
        [JsonProperty("isActive")]
        public bool IsActive { get; set; }
    }
}
