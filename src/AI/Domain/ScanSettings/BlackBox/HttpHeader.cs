namespace AI.Domain.ScanSettings.BlackBox
{
    /// <summary>
    /// An extra HTTP header the web scan sends, as the settings file holds it.
    /// </summary>
    public sealed class HttpHeader
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
