namespace AI.Enterprise.API.Client;

/// <summary>
/// Data of request/response type
/// </summary>
public enum DataType : byte
{
    /// <summary>
    /// The ordinal values are byte-sized and matter if they are stored or sent as numbers.
    /// </summary>
    Json,
    MessagePack,
    FormDataWithoutFile,
    /// <summary>
    /// A body of string pairs sent as form fields.
    /// </summary>
    Form
}
