namespace AI.Common
{
    /// <summary>
    /// Unit of the lesion area limits of LesionAreaSelectInfo.
    /// </summary>
    public enum EnumLesionAreaThresholdType
    {
    }
}
