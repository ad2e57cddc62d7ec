namespace AI.Common
{
    /// <summary>
    /// Kind of a shape handle.
    /// </summary>
    public enum EnumGeometryControlPointType
    {
        PositionControl,
        SizeControl,
        RotateControl
    }
}
