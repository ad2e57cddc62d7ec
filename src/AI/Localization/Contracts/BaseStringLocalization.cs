/*
 * Loads the string resources of every available culture up front. It keys them by two-letter
 * language name, ignoring case, so en-US and en-GB lookups both reach the 'en' set.
 */
using System.Globalization;
using Microsoft.Extensions.Logging;

namespace AI.Localization.Contracts;

public abstract class BaseStringLocalization : BaseLocalization<string>
{
    protected IReadOnlyDictionary<string, IReadOnlyDictionary<string, string>> _resources;

    protected BaseStringLocalization(ILogger logger, ILocalizationResourcesProvider<string> resourcesProvider) : base(logger, resourcesProvider)
    {
        var availableCultures = resourcesProvider.GetAvailableResourceCultures();
        if (availableCultures is null || !availableCultures.Any())
            throw new InvalidOperationException("failed loading available resource cultures");

        // ToDictionary throws if two available cultures share a two-letter name, such as en-US and
        // en-GB.
        _resources = availableCultures
            .Select(x => (x.TwoLetterISOLanguageName, resourcesProvider.GetResources(x)))
            .ToDictionary(x => x.TwoLetterISOLanguageName, x => x.Item2, StringComparer.OrdinalIgnoreCase);
    }

    protected override IReadOnlyDictionary<string, string> GetResources(CultureInfo culture)
    {
        if (_resources.TryGetValue(culture.TwoLetterISOLanguageName, out var result))
            return result;

        // Null tells the base class that the language is unknown.
        return null;
    }
}
