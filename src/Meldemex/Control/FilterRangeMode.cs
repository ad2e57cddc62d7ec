namespace Meldemex.Control
{
    /// <summary>
    /// How a range filter compares a value with its bounds or words.
    /// </summary>
    public enum FilterRangeMode
    {
        Inside,
        Outside,
        ContainsAny,
        ContainsAll
    }
}
