namespace AI.Enterprise.Models.Tags
{
    public class TagModel
    {
    }
}
