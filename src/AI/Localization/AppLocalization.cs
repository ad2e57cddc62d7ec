using System.Globalization;

using AI.Localization.Contracts;
using AI.Localization.Providers;

using Microsoft.Extensions.Logging;

namespace AI.Localization;

/// <summary>Represents app default localization as the source string.</summary>
public sealed class AppLocalization : BaseStringTargetedLocalization, ILocalization
{
  /// <summary>Initializes a new instance of the <see cref="AppLocalization"/> class.</summary>
  /// <param name="logger">The logger.</param>
  public AppLocalization(ILogger logger) : base(logger, CreateResourcesProvider(), 1000*60*1) { }

  /// <summary>Initializes a new instance of the <see cref="AppLocalization"/> class.</summary>
  /// <param name="logger">The logger.</param>
  /// <param name="currentCulture">The initial culture to use for the resource provider.</param>
  public AppLocalization(ILogger logger, CultureInfo currentCulture) : base(logger, CreateResourcesProvider(), currentCulture, 1000*60*1) { }

  /// <summary>Create localization resource provider.</summary>
  private static ILocalizationResourcesProvider<string> CreateResourcesProvider() =>
    new AssemblyLocalizationResourcesProvider(typeof(AppLocalization).Assembly, "LOCALEBIN");

  /// <inheritdoc/>
  /// <remarks>Set default value with \uA71D symbol to mark not translated string.</remarks>
  protected override string SetDefaultValue(string key) => $"{key}{'\uA71D'}";
}
