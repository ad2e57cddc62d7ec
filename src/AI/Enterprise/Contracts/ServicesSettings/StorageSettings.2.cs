/*
 * Holds the sources folder and the upload limits.
 */
namespace AI.Enterprise.Contracts.ServicesSettings;

public class StorageSettings
{
    public string SourcesFolder { get; set; }

    /// <summary>
    /// The default is 104,857,600 bytes, that is 100 MiB.
    /// </summary>
    public int UploadMaxBytes { get; set; } = 1024 * 1024 * 100;

    public int UploadMaxFiles { get; set; } = 500;
}
