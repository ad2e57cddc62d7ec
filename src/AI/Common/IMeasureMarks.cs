namespace AI.Common
{
    /// <summary>
    /// Visible marks of a measurement.
    /// </summary>
    public interface IMeasureMarks
    {
    }
}
