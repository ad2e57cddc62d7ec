namespace AI.Domain.Auth
{
    public enum AuthScope
    {
    }
}
