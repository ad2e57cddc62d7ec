namespace AI.Enterprise.Models.Initiator
{
    public class MemberModel
    {
    }
}
