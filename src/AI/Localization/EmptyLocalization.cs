using System.Globalization;
using AI.Localization.Contracts;

namespace AI.Localization;


/// <summary>Represents empty localization as the source string, which used by default.</summary>
public sealed class EmptyLocalization : ILocalization
{
  /// <summary>
  /// Lazy creates the single instance on first read of Instance, and by default only one thread
  /// runs the factory.
  /// </summary>
  private static readonly Lazy<ILocalization> instance = new(() => new EmptyLocalization());

  /// <summary>Initializes a new instance of the <see cref="EmptyLocalization"/> class.</summary>
  private EmptyLocalization()
  {
    this.CurrentCulture = new CultureInfo("en-US");
    // Cultures stays this one en-US entry; SetCulture never adds to it.
    this.Cultures = [this.CurrentCulture];
  }

  /// <summary>Gets the empty localization instance.</summary>
  public static ILocalization Instance => instance.Value;

  /// <inheritdoc/>
  public IReadOnlyCollection<CultureInfo> Cultures { get; }

  /// <inheritdoc/>
  public event EventHandler? LanguageChanged;

  /// <inheritdoc/>
  public CultureInfo CurrentCulture { get; private set; }

  /// <inheritdoc/>
  public string GetValue(string key) => key;

  /// <inheritdoc/>
  public string GetValue(CultureInfo cultureInfo, string key) => key;

  /// <inheritdoc/>
  public bool SetCulture(CultureInfo culture)
  {
    // Any culture is accepted and reported as success, since lookups ignore it and return the key.
    this.CurrentCulture = culture;
    return true;
  }

  /// <inheritdoc/>
  public bool TryGetValue(string key, out string value)
  {
    // The key is the value, so lookup never fails.
    value = key;
    return true;
  }

  /// <inheritdoc/>
  public bool TryGetValue(CultureInfo cultureInfo, string key, out string value)
  {
    value = key;
    return true;
  }
}
