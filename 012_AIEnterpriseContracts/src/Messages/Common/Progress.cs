namespace Messages.Common
{
    public class Progress
    {
    }
}
