/*
 * Contract for looking up a localized value of type T by culture and key.
 */
using System.Globalization;

namespace AI.Localization.Contracts;

public interface ILocalization<T>: ILocalizationMetadata
{
    T GetValue(CultureInfo cultureInfo, string key);

    bool TryGetValue(CultureInfo cultureInfo, string key, out T value);
}
