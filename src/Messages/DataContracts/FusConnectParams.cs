namespace Messages.DataContracts
{
    /// <summary>
    /// Where the telemetry server is and what identifies this installation to it.
    /// </summary>
    public class FusConnectParams
    {
        public string Host { get; set; }

        public string InstanceId { get; set; }

        public string FlusLicenseHash { get; set; }
    }
}
