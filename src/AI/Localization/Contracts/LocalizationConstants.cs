/*
 * Holds en-US as a shared, read-only default culture.
 */
using System.Globalization;

namespace AI.Localization.Contracts;

public static class LocalizationConstants
{
    public static CultureInfo DefaultCulture { get; } = CultureInfo.GetCultureInfo("en-US");
}
