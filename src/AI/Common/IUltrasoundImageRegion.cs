namespace AI.Common
{
    /// <summary>
    /// The imaged region of an ultrasound frame.
    /// </summary>
    public interface IUltrasoundImageRegion
    {
    }
}
