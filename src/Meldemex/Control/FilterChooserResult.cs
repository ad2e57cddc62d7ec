namespace Meldemex.Control
{
    /// <summary>
    /// How the filter chooser of a column was closed.
    /// </summary>
    public enum FilterChooserResult
    {
        OK,
        Cancel,
        Custom
    }
}
