/*
 * The format of a black-box scan address; it declares no named values.
 */
namespace AI.Domain.ScanSettings.BlackBox.Enums
{
    public enum BlackBoxFormat
    {
    }
}
