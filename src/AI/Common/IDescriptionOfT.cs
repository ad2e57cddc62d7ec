namespace AI.Common
{
    /// <summary>
    /// A description whose value is of type T.
    /// </summary>
    public interface IDescription<T> : IDescription
    {
        T Value { get; set; }
    }
}
