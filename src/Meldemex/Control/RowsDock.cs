namespace Meldemex.Control
{
    /// <summary>
    /// The edge where frozen rows are docked in the Details view.
    /// </summary>
    public enum RowsDock
    {
        Top,
        Bottom
    }
}
