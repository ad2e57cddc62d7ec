namespace AI.Common
{
    /// <summary>
    /// A measured value with its unit.
    /// </summary>
    public interface IMeasureValues
    {
    }
}
