namespace AI.Common.UpdateHost.States
{
    /// <summary>
    /// Shared state passed between update steps, so values set in one step are read by later ones.
    /// </summary>
    public interface IStateContext
    {
        string OutputFolder { get; set; }

        /// <summary>
        /// Exit code the update host reports when the steps finish.
        /// </summary>
        int ExitCode { get; set; }

        string Product { get; }
        /// <summary>
        /// Path to local folder where the distributive of product have been put
        /// </summary>
        string DistributePath { get; set; }
        /// <summary>
        /// Current version
        /// </summary>
        string CurrentVersion { get; set; }
        /// <summary>
        /// If we have new version on the service
        /// </summary>
        bool HasNewVersion { get; set; }
        /// <summary>
        /// New version of product
        /// </summary>
        string NewVersion { get; set; }

        /// <summary>
        /// Command-line arguments the update host was started with.
        /// </summary>
        string[] Args { get; }
    }
}
