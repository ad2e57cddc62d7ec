namespace Messages.DataContracts.Errors.Abstract
{
    /// <summary>
    /// The payload of a scan error; each kind of error is a subclass with its own fields.
    /// </summary>
    public abstract class ErrorBase
    {
    }
}
