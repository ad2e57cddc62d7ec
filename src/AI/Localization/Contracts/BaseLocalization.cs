/*
 * Serves typed localized values per culture. A subclass supplies the key-to-value dictionary for a
 * culture through GetResources, and GetValue or TryGetValue look the key up in it. A missing key
 * is logged as a warning and answered with SetDefaultValue, which returns default unless a
 * subclass overrides it. The culture list is read from the provider once, in the constructor.
 */
using System.Globalization;
using Microsoft.Extensions.Logging;


namespace AI.Localization.Contracts;

public abstract class BaseLocalization<T> : ILocalization<T>
{
    private readonly ILogger _logger;

    protected readonly ILocalizationResourcesProvider<T> _resourcesProvider;

    protected BaseLocalization(ILogger logger, ILocalizationResourcesProvider<T> resourcesProvider)
    {
        _logger = logger;
        _resourcesProvider = resourcesProvider;

        Cultures = _resourcesProvider.GetAvailableResourceCultures();
    }

    public IReadOnlyCollection<CultureInfo> Cultures { get; }

    protected abstract IReadOnlyDictionary<string, T> GetResources(CultureInfo culture);

    public T GetValue(CultureInfo culture, string key)
    {
        var resources = GetResources(culture);
        // A null dictionary means no resources exist for that culture. GetValue throws here, while
        // TryGetValue treats the same case as a missing key.
        if (resources is null)
            throw new InvalidOperationException("failed find any resources");

        if (resources.TryGetValue(key, out var result))
            return result;

        _logger.LogWarning("failed get localized object for '{}' key", key);

        return SetDefaultValue(key);
    }

    public bool TryGetValue(CultureInfo culture, string key, out T value)
    {
        var resources = GetResources(culture);
        value = default;

        if (resources is not null && resources.TryGetValue(key, out value))
            return true;

        _logger.LogWarning("failed trying get localized object for '{}' key", key);

        value = SetDefaultValue(key);
        return false;
    }

    protected virtual T SetDefaultValue(string key)
    {
        return default;
    }
}
