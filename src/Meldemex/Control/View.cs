namespace Meldemex.Control
{
    /// <summary>
    /// How items are laid out in a ListView.
    /// </summary>
    public enum View
    {
        Details,
        Icon,
        List,
        Thumbnail,
        Tile,
        Preview
    }
}
