namespace AI.Common
{
    /// <summary>
    /// 8-neighbour chain code from a reference point; the eight directions are 0..7 in clockwise ring order.
    /// </summary>
    public enum EnumChainCode
    {
        Right = 0,
        DownRight = 1,
        Down = 2,
        DownLeft = 3,
        Left = 4,
        UpLeft = 5,
        Up = 6,
        UpRight = 7,
        Overlap = 8,
        Gap = 9
    }
}
