namespace AI.Domain.ExternalAuth
{
    /// <summary>
    /// A certificate or key file of a provider's settings: its file name and content.
    /// </summary>
    public sealed class Cert
    {
        public string Name { get; set; }
        public byte[] Content { get; set; }
    }
}
