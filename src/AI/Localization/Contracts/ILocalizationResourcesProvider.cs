/*
 * Supplies the cultures it has and each culture's key-to-value dictionary, directly or through a
 * Try form.
 */
using System.Globalization;

namespace AI.Localization.Contracts;

public interface ILocalizationResourcesProvider<T>
{
    IReadOnlyCollection<CultureInfo> GetAvailableResourceCultures();

    IReadOnlyDictionary<string, T> GetResources(CultureInfo culture);

    bool TryGetResources(CultureInfo culture, out IReadOnlyDictionary<string, T> resources);
}
