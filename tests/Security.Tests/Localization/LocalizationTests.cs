/*
 * Exercises the localization layer through three parts. AppLocalization reads string tables
 * embedded in the program's assembly. EmptyLocalization echoes keys back. LocalizationKeyHelper
 * builds the upper-snake-case keys that the lookups use. Keys come from the LK enum through
 * ToMappedString or are written by hand. The provider lists en-US as the only table, so the tests
 * also fix what happens when another culture is asked for, either as the current culture or in a
 * single call.
 */
using System.Globalization;
using AI.Localization;
using AI.Localization.Contracts;
using AI.Localization.Contracts.Helpers;
using AI.Localization.Providers;
using AI.Localization.Providers.Exceptions;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace Security.Tests.Localization;

public class LocalizationTests
{
    /// <summary>
    /// The program's assembly has no German table, so German serves throughout as the missing
    /// culture.
    /// </summary>
    private static readonly CultureInfo German = new("de-DE");

    [Fact]
    public void AppLocalizationGivesTheEnglishStringOfEachKey()
    {
        // Built without a culture, the instance starts in en-US.
        ILocalization localization = new AppLocalization(NullLogger.Instance);

        Assert.Equal("en-US", localization.CurrentCulture.Name);
        Assert.Equal("C#", localization.GetValue(LK.GENERAL__TEXT__PROGRAMMING_LANGUAGE_CSHARP.ToMappedString()));
        // Every LK member must have an entry in the English table; the member name is passed as
        // the failure message, so a missing key is named in the test output.
        Assert.All(Enum.GetValues<LK>(), key => Assert.True(localization.TryGetValue(key.ToMappedString(), out _), key.ToString()));
        // A key the tables lack comes back marked as not translated.
        Assert.Equal("NO_SUCH_KEY\uA71D", localization.GetValue("NO_SUCH_KEY"));
    }

    [Fact]
    public void ScanErrorCodesGiveTheirMessages()
    {
        ILocalization localization = new AppLocalization(NullLogger.Instance);

        // The scan error code is turned into a key of the SCAN_ERRORS__TEXT section before the
        // lookup.
        Assert.Equal("File not found.", localization.GetScanErrorMessageLocalization("FileNotFoundError"));
        // A known code can map to an empty message: ScanTimeout gives an empty string, not the
        // key.
        Assert.Equal(string.Empty, localization.GetScanErrorMessageLocalization("ScanTimeout"));
        // An unknown code throws ArgumentException instead of returning the key with the
        // not-translated mark.
        Assert.Throws<ArgumentException>(() => localization.GetScanErrorMessageLocalization("NoSuchError"));
    }

    [Fact]
    public void ACultureTheTablesLackFallsBackToTheFirstTable()
    {
        // Passing German to the constructor does not throw; the instance falls back to the en-US
        // table.
        var localization = new AppLocalization(NullLogger.Instance, German);

        // SetCulture returns false when no table matches and leaves the current culture as it was.
        Assert.False(localization.SetCulture(German));
        Assert.Equal("en-US", localization.CurrentCulture.Name);
        Assert.Equal("Scanning", localization.GetValue(LK.SCAN_RESULT_PROGRESS_STATE__TEXT__SCANNING.ToMappedString()));
        // GetCultureOrFirst gives the first table's culture in place of a missing one.
        Assert.Equal("en-US", localization.GetCultureOrFirst(German).Name);
        // Looking up by name finds nothing for "de" either, since en-US is the only table.
        Assert.False(localization.TryGetCulture("de", out _));

        // Asked for by culture: another region of a language reads its table, a missing language throws.
        Assert.Equal("High", localization.GetValue(new CultureInfo("en-GB"), LK.REPORT__TEXT__VULNERABILITY_LEVEL_HIGH.ToMappedString()));
        // Unlike the lookup that uses the current culture, the overload that takes a culture
        // throws when the language has no table.
        Assert.Throws<InvalidOperationException>(() => localization.GetValue(German, "REPORT__TEXT__VULNERABILITY_LEVEL_HIGH"));
        // The Try form returns false but still hands out the key with the not-translated mark.
        Assert.False(localization.TryGetValue(German, "REPORT__TEXT__VULNERABILITY_LEVEL_HIGH", out var value));
        Assert.Equal("REPORT__TEXT__VULNERABILITY_LEVEL_HIGH\uA71D", value);
    }

    [Fact]
    public void EmptyLocalizationGivesTheKeyBack()
    {
        // EmptyLocalization holds no tables and returns the key it builds, which makes the key
        // behind each lookup visible.
        var localization = EmptyLocalization.Instance;

        // It accepts any culture and reports it as current, yet lists only en-US among its
        // cultures.
        Assert.True(localization.SetCulture(German));
        Assert.Equal(German, localization.CurrentCulture);
        Assert.Equal("en-US", Assert.Single(localization.Cultures).Name);
        // The error code FileNotFoundError becomes the key
        // SCAN_ERRORS__TEXT__FILE_NOT_FOUND_ERROR_MESSAGE, the same key the two-part GetValue at
        // the end of the key test builds from SCAN_ERRORS__TEXT and fileNotFoundErrorMessage.
        Assert.Equal("SCAN_ERRORS__TEXT__FILE_NOT_FOUND_ERROR_MESSAGE", localization.GetScanErrorMessageLocalization("FileNotFoundError"));
        // Even for a culture it has no table for, the Try form succeeds and gives the key back
        // unmarked.
        Assert.True(localization.TryGetValue(German, "ANY_KEY", out var value));
        Assert.Equal("ANY_KEY", value);
    }

    [Fact]
    public void KeysAreNormalisedToUpperSnakeCase()
    {
        // Each capital starts a new word and a digit is split off: getUserId2 becomes
        // GET_USER_ID_2.
        Assert.Equal("GET_USER_ID_2", LocalizationKeyHelper.Normalize("getUserId2"));
        // Leading and trailing separators are dropped, and each run of dots, spaces, underscores
        // or punctuation between words becomes one underscore.
        Assert.Equal("MENU_OPEN_FILE", LocalizationKeyHelper.Normalize("__menu. open__File!"));
        // Get normalises each part and joins the section and the name with a double underscore.
        Assert.Equal("MENU__OPEN_FILE", LocalizationKeyHelper.Get("menu", "openFile"));
        // A blank section is left out, which leaves the name alone with no separator.
        Assert.Equal("OPEN_FILE", LocalizationKeyHelper.Get(" ", "openFile"));
        // With false, each part is only upper-cased: the camel-case boundary is not split and the
        // dot is kept.
        Assert.Equal("MENU__OPENFILE.X", LocalizationKeyHelper.Get("menu", "openFile.x", false));
        var culture = CultureInfo.CurrentCulture;
        // The current culture changes only for this block and is restored in finally, so later
        // tests on this thread do not run under Turkish rules.
        CultureInfo.CurrentCulture = new CultureInfo("tr-TR");
        try
        {
            // Turkish upper-cases "i" to a dotted capital; the key stays ASCII.
            Assert.Equal("OPEN_FILE", LocalizationKeyHelper.Normalize("openFile"));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }

        var localization = new AppLocalization(NullLogger.Instance);
        // The two-part overload normalises its arguments, so a camel-case name finds the
        // upper-snake-case entry.
        Assert.Equal("File not found.", localization.GetValue("SCAN_ERRORS__TEXT", "fileNotFoundErrorMessage"));
    }

    [Fact]
    public void ProviderThrowsLocalizationExceptionForAMissingTable()
    {
        // Reads the tables embedded in the assembly that holds AppLocalization.
        var provider = new AssemblyLocalizationResourcesProvider(typeof(AppLocalization).Assembly);

        Assert.Equal("en-US", Assert.Single(provider.GetAvailableResourceCultures()).Name);
        // For a culture with no table, GetResources throws LocalizationException, while
        // TryGetResources returns false and null.
        Assert.Throws<LocalizationException>(() => provider.GetResources(German));
        Assert.False(provider.TryGetResources(German, out var resources));
        Assert.Null(resources);
        // An assembly with no embedded tables lists no cultures instead of throwing.
        Assert.Empty(new AssemblyLocalizationResourcesProvider(typeof(LocalizationTests).Assembly).GetAvailableResourceCultures());
    }
}
