using AI.Domain.Logging;
using AI.Enterprise.Contracts;
using Newtonsoft.Json;
using MessagePack;

namespace AI.Enterprise.Models.Logging
{
    #region usings

    #endregion

    /// <summary>
    /// The splunk target model class.
    /// </summary>
    [JsonObject]
    [MessagePackObject]
    public class SplunkTargetModel
    {
        #region properties
        /// <summary>
        ///     Gets or sets the host.
        /// </summary>
        /// <value>
        ///     The host.
        /// </value>
        [JsonProperty("host")]
        [Key("host")]
        public string Host { get; set; }

        /// <summary>
        ///     Gets or sets the port.
        /// </summary>
        /// <value>
        ///     The port.
        /// </value>
        [JsonProperty("port")]
        [Key("port")]
        public int Port { get; set; }
        
        
        
        /// <summary>
        ///     Gets or sets a value indicating is enabled.
        /// </summary>
        /// <value>
        ///     Value indicating is enabled.
        /// </value>
        [JsonProperty("isEnabled")]
        [Key("isEnabled")]
        public bool IsEnabled { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating Structured Logging.
        /// </summary>
        /// <value>
        ///     Value indicating Structured Logging.
        /// </value>
        [JsonProperty("isStructured")]
        [Key("isStructured")]
        public bool IsStructured { get; set; }
        
         /// <summary>
        ///     Gets or sets a value indicating the log level
        /// </summary>
        /// <value>
        ///     Value indicating the log level
        /// </value>
        [JsonProperty("logLevel")]
        [Key("logLevel")]
        public LogLevel LogLevel { get; set; }
        #endregion
    }
}
