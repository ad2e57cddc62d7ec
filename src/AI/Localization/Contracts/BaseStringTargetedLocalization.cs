/*
 * Fixes BaseTargetedLocalization to string values and passes the constructor arguments through
 * unchanged, with the same 60000 ms default cache lifetime.
 */
using System.Globalization;
using Microsoft.Extensions.Logging;

namespace AI.Localization.Contracts;

public abstract class BaseStringTargetedLocalization : BaseTargetedLocalization<string>
{
    protected BaseStringTargetedLocalization(ILogger logger, ILocalizationResourcesProvider<string> resourcesProvider, int resourcesLifeTimeMilliseconds = 60000) : base(logger, resourcesProvider, resourcesLifeTimeMilliseconds)
    {
    }

    /// <summary>
    /// A given culture becomes the starting language; without one, the base tries 'en' first.
    /// </summary>
    protected BaseStringTargetedLocalization(ILogger logger, ILocalizationResourcesProvider<string> resourcesProvider, CultureInfo currentCulture, int resourcesLifeTimeMilliseconds = 60000) : base(logger, resourcesProvider, currentCulture, resourcesLifeTimeMilliseconds)
    {
    }
}
