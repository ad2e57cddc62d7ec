/*
 * The kind of the black-box scan proxy; it declares no named values.
 */
namespace AI.Domain.ScanSettings.BlackBox
{
    public enum ProxyType
    {
    }
}
