/*
 * Adds a current culture to BaseLocalization. Key-only lookups use the current culture's
 * dictionary, held in a field, while other cultures are read through a MemoryCache with sliding
 * expiration, backed by the provider. Switching culture loads the new set from the cache or the
 * provider, moves the replaced set into the cache and raises LanguageChanged. The constructor
 * throws unless it can pick a starting culture.
 */
using System.Globalization;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;

namespace AI.Localization.Contracts;

public abstract class BaseTargetedLocalization<T> : BaseLocalization<T>, ITargetedLocalization<T>
{
    /// <summary>
    /// Default idle lifetime of a cached resource set: 60000 ms, one minute without reads.
    /// </summary>
    protected const int ResourceIdleLifeTimeMilliseconds = 60000;

    private readonly MemoryCache _resourcesCache;

    private readonly int _resourcesLifeTimeMilliseconds;

    private CultureInfo _currentCulture;

    /// <summary>
    /// Dictionary of _currentCulture, kept in this field rather than the cache, so it does not
    /// expire while current.
    /// </summary>
    private IReadOnlyDictionary<string, T> _currentResources;

    protected BaseTargetedLocalization(ILogger logger, ILocalizationResourcesProvider<T> resourcesProvider, int resourcesLifeTimeMilliseconds = ResourceIdleLifeTimeMilliseconds) : this(logger, resourcesProvider, null, resourcesLifeTimeMilliseconds)
    {
    }

    protected BaseTargetedLocalization(ILogger logger, ILocalizationResourcesProvider<T> resourcesProvider, CultureInfo currentCulture, int resourcesLifeTimeMilliseconds = ResourceIdleLifeTimeMilliseconds) : base(logger, resourcesProvider)
    {
        _resourcesCache = new MemoryCache(new MemoryCacheOptions());
        _resourcesLifeTimeMilliseconds = resourcesLifeTimeMilliseconds;

        // Tries the given culture or 'en', then the first entry of Cultures; First itself throws
        // if Cultures is empty.
        if (!SetCultureInternal(currentCulture ?? new CultureInfo("en")) && !SetCultureInternal(Cultures.First()))
            throw new InvalidOperationException("failed define default localization");
    }

    public virtual event EventHandler LanguageChanged;

    public CultureInfo CurrentCulture => _currentCulture;

    public bool SetCulture(CultureInfo locale)
    {
        if (SetCultureInternal(locale))
        {
            // Raised only on an actual change. Setting the same language again returns false
            // without raising the event.
            LanguageChanged?.Invoke(this, EventArgs.Empty);
            return true;
        }

        return false;
    }

    public T GetValue(string key)
    {
        return GetValue(_currentCulture, key);
    }

    public bool TryGetValue(string key, out T value)
    {
        return TryGetValue(_currentCulture, key, out value);
    }

    private bool SetCultureInternal(CultureInfo culture)
    {
        if (culture != null)
        {
            // A null _currentResources means the first call from the constructor; the
            // short-circuit keeps the null _currentCulture from being read. A matching two-letter
            // name skips the reload, so switching en-US to en-GB returns false.
            if (_currentResources == null || _currentCulture.TwoLetterISOLanguageName != culture.TwoLetterISOLanguageName)
            {
                var previousResources = _currentResources;
                var previousCulture = _currentCulture;

                // The out parameter overwrites _currentResources even on failure, so the previous
                // set was saved first and is put back below.
                if (TryGetResources(culture, out _currentResources, out var resourcesCulture))
                {
                    // Stores the matching entry of Cultures rather than the argument, so
                    // CurrentCulture is a culture the provider listed.
                    _currentCulture = resourcesCulture;

                    // The replaced set is cached so that switching back can reuse it until it
                    // idles out.
                    if (previousResources != null && previousCulture != null)
                        FillCache(previousCulture, previousResources);

                    return true;
                }

                _currentResources = previousResources;
            }
        }

        return false;
    }

    protected sealed override IReadOnlyDictionary<string, T> GetResources(CultureInfo culture)
    {
        // The current language is served from the field without touching the cache;
        // _currentCulture is set once the constructor succeeds.
        if (_currentCulture.TwoLetterISOLanguageName == culture.TwoLetterISOLanguageName)
            return _currentResources;


        // Other cultures are loaded and cached but do not become current.
        if (TryGetResources(culture, out var result, out _))
            return result;

        return null;
    }

    private bool TryGetResources(CultureInfo culture, out IReadOnlyDictionary<string, T> resources, out CultureInfo resourcesCulture)
    {
        resources = null;
        resourcesCulture = null;

        if (culture == null)
            return false;

        var locale = culture.TwoLetterISOLanguageName;
        // Cache keys are the upper-cased two-letter name, the same form FillCache writes.
        if (!_resourcesCache.TryGetValue(locale.ToUpper(), out resources))
        {
            if (_resourcesProvider.TryGetResources(culture, out resources))
            {
                FillCache(culture, resources);

                // First throws if the provider returned resources for a language missing from
                // Cultures.
                resourcesCulture = Cultures.First(x => x.TwoLetterISOLanguageName == locale);
                return true;
            }
        }
        else
        {
            resourcesCulture = Cultures.First(x => x.TwoLetterISOLanguageName == locale);
            return true;
        }

        return false;
    }

    private void FillCache(CultureInfo culture, IReadOnlyDictionary<string, T> resources)
    {
        var cacheEntryOptions = new MemoryCacheEntryOptions()
            .SetSlidingExpiration(TimeSpan.FromMilliseconds(_resourcesLifeTimeMilliseconds));

        // Set replaces any entry under the same key and restarts its idle timer.
        _resourcesCache.Set(culture.TwoLetterISOLanguageName.ToUpper(), resources, cacheEntryOptions);
    }
}
