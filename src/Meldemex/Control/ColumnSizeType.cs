namespace Meldemex.Control
{
    /// <summary>
    /// How the width of a column is worked out.
    /// </summary>
    public enum ColumnSizeType
    {
        Fixed,
        Auto,
        Fill,
        Percentage
    }
}
