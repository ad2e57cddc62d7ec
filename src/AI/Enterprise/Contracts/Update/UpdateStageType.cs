/*
 * Byte-sized list of update stages, where None (zero) is the default value.
 */
namespace AI.Enterprise.Contracts.Update
{
    public enum UpdateStageType : byte
    {
        None = 0,
        UploadFile,
        UnpackArchive,
        ValidatePackage,
        ProcessAndSavePackage,
        UploadFromFus
    }
}
