namespace AI.Common
{
    /// <summary>
    /// A detection result.
    /// </summary>
    public interface IDetectedObject
    {
    }
}
