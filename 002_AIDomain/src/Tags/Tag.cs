namespace AI.Domain.Tags
{
    public class Tag
    {
    }
}
