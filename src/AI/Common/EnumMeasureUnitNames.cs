namespace AI.Common
{
    /// <summary>
    /// Units of measure values.
    /// </summary>
    public enum EnumMeasureUnitNames
    {
        None,
        mm,
        cm,
        mm2,
        cm2,
        mm3,
        cm3,
        mL,
        L,
        degree,
        radian,
        percent
    }
}
