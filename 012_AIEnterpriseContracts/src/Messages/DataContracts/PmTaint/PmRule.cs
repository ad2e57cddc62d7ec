namespace Messages.DataContracts.PmTaint
{
    public class PmRule
    {
    }
}
