namespace Meldemex.Control
{
    /// <summary>
    /// The edge where the item strip of the Preview view is placed.
    /// </summary>
    public enum SlideLocation
    {
        Bottom,
        Left,
        Right,
        Top
    }
}
