/*
 * Declares one conversion from a JSON string to an aiproj string.
 */
namespace AI.Common.Interfaces
{
    public interface IConverter
    {
        string ConvertToAiproj(string json);
    }
}
