namespace AI.Common
{
    /// <summary>
    /// A description (sign) of a detected lesion.
    /// </summary>
    public interface IDescription
    {
        EnumDescriptionType Type { get; }
    }
}
