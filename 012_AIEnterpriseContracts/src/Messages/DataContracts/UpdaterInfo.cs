namespace Messages.DataContracts
{
    public class UpdaterInfo
    {
    }
}
