using System.Globalization;

namespace AI.Localization.Contracts;

public interface ITargetedLocalization<T> : ILocalizationMetadata
{
    /// <summary>
    /// current language
    /// </summary>
    CultureInfo CurrentCulture { get; }

    /// <summary>
    /// language changed event
    /// </summary>
    event EventHandler LanguageChanged;
            
    /// <summary>
    /// Returns false and leaves the current culture unchanged when the language cannot be loaded.
    /// </summary>
    bool SetCulture(CultureInfo culture);

    /// <summary>
    /// Looks up key in CurrentCulture.
    /// </summary>
    T GetValue(string key);

    bool TryGetValue(string key, out T value);
}
