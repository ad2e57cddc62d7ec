/*
 * Source storage folder and upload limits.
 */
namespace AI.Enterprise.Contracts.ServicesSettings
{
    public class StorageSettings
    {
        public string SourcesFolder { get; set; } = null!;

        /// <summary>
        /// The default is 100 × 1024 × 1024 bytes, that is 100 MiB.
        /// </summary>
        public int UploadMaxBytes { get; set; } = 104857600;

        public int UploadMaxFiles { get; set; } = 500;
    }
}
