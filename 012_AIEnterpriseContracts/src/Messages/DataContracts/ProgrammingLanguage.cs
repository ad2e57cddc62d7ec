namespace Messages.DataContracts
{
    public enum ProgrammingLanguage
    {
    }
}
