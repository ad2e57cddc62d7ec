/*
 * Byte-sized update statuses; None is zero, so an unset field reads None.
 */
namespace AI.Enterprise.Contracts.Update
{
    public enum UpdateStatusType : byte
    {
        None = 0,
        /// <summary>
        /// Later members take consecutive values starting here at 1.
        /// </summary>
        Started,
        WaitingForStarted,  
        Finished,
        Aborted,
        UploadPackage,  
        UploadPackageFinished,
        DataBaseUpdate,
        UpdateServerAndAgents
    }
}
