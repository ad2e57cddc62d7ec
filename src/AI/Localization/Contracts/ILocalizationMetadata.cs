using System.Globalization;

namespace AI.Localization.Contracts;

public interface ILocalizationMetadata
{
    /// <summary>
    /// list of available languages for localization
    /// </summary>
    IReadOnlyCollection<CultureInfo> Cultures { get; }
}
