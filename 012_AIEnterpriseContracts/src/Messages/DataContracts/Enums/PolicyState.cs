namespace Messages.DataContracts.Enums
{
    public enum PolicyState
    {
    }
}
