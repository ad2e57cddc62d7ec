namespace Messages.DataContracts.Enums
{
    public enum PolicyState
    {
        // The outcome of the security policy check of a scan (null when the project checks no policy).
        Confirmed,
        Rejected
    }
}
