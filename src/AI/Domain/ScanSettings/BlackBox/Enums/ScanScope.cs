/*
 * The scope of a black-box scan; it declares no named values.
 */
namespace AI.Domain.ScanSettings.BlackBox.Enums
{
    public enum ScanScope
    {
    }
}
