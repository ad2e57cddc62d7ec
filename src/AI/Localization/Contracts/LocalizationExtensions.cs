/*
 * Adds prefix-plus-key lookups to both localization contracts. Each builds the full key with
 * LocalizationKeyHelper.Get and passes it to the service's own GetValue or TryGetValue. Two
 * helpers map a culture or a locale name to one of the service's Cultures by two-letter language
 * name, ignoring case.
 */
using System.Globalization;
using System.Runtime.CompilerServices;
using AI.Localization.Contracts.Helpers;

namespace AI.Localization.Contracts;

public static class LocalizationExtensions
{
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static T GetValue<T>(this ITargetedLocalization<T> service, string preffix, string key, bool normalizeKey = true)
    {
        // With normalizeKey false, only the prefix join and upper-casing are applied.
        var fullKey = LocalizationKeyHelper.Get(preffix, key, normalizeKey);
        return service.GetValue(fullKey);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static T GetValue<T>(this ILocalization<T> service, CultureInfo culture, string preffix, string key, bool normalizeKey = true)
    {
        var fullKey = LocalizationKeyHelper.Get(preffix, key, normalizeKey);
        return service.GetValue(culture, fullKey);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool TryGetValue<T>(this ITargetedLocalization<T> service, string preffix, string key, out T value, bool normalizeKey = true)
    {
        var fullKey = LocalizationKeyHelper.Get(preffix, key, normalizeKey);
        return service.TryGetValue(fullKey, out value);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool TryGetValue<T>(this ILocalization<T> service, CultureInfo culture, string preffix, string key, out T value, bool normalizeKey = true)
    {
        var fullKey = LocalizationKeyHelper.Get(preffix, key, normalizeKey);
        return service.TryGetValue(culture, fullKey, out value);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static CultureInfo GetCultureOrFirst(this ILocalizationMetadata service, CultureInfo culture)
    {
        if (culture == null)
            throw new ArgumentNullException(nameof(culture));

        // Falls back to the first listed culture. For example, 'de' with only en-US and fr-FR
        // listed gives en-US; First throws if Cultures is empty.
        return service.Cultures.FirstOrDefault(x => string.Equals(x.TwoLetterISOLanguageName, culture.TwoLetterISOLanguageName, StringComparison.OrdinalIgnoreCase))
               ?? service.Cultures.First();
    }

    public static bool TryGetCulture(this ILocalizationMetadata service, string localeId, out CultureInfo cultureInfo)
    {
        cultureInfo = null;
        // GetCultureInfo throws on unknown or null names, and the catch turns that into false. A
        // language absent from Cultures also returns false.
        try
        {
            var culture = CultureInfo.GetCultureInfo(localeId);
            cultureInfo = service.Cultures.FirstOrDefault(x => string.Equals(x.TwoLetterISOLanguageName, culture.TwoLetterISOLanguageName, StringComparison.OrdinalIgnoreCase));
            return cultureInfo != null;
        }
        catch (Exception)
        {
            return false;
        }
    }
}
