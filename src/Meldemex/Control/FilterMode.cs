namespace Meldemex.Control
{
    /// <summary>
    /// Whether a column filter keeps the selected values or a range.
    /// </summary>
    public enum FilterMode
    {
        ByValue,
        ByRange
    }
}
