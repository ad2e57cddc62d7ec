using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace AI.Enterprise.Models.Issues;

/// <summary>
/// Conversions of issue values between the scan's contracts and the models: scores, advisory
/// lists and texts.
/// </summary>
public static class IssueModelExtensions
{
    /// <summary>
    /// CVSS scores are given to one decimal.
    /// </summary>
    private const string MaxPrecisionFormat = "0.#";

    public static string EmptyIfNullOrWhiteSpace(this string value) =>
        string.IsNullOrWhiteSpace(value) ? string.Empty : value;

    /// <summary>
    /// The score as text to one decimal: 7.25 gives "7.3", 5 gives "5".
    /// </summary>
    public static string ToMaxPrecision(this float score) =>
        Math.Round(score, 1, MidpointRounding.AwayFromZero).ToString(MaxPrecisionFormat, CultureInfo.InvariantCulture);

    /// <summary>
    /// A score given as text, to one decimal; no text stays as it is.
    /// </summary>
    public static string ToMaxPrecision(this string score) =>
        string.IsNullOrWhiteSpace(score) ? score : score.ParseToFloat().ToMaxPrecision();

    /// <summary>
    /// A number written with a point; no text gives 0.
    /// </summary>
    public static float ParseToFloat(this string value) =>
        string.IsNullOrWhiteSpace(value) ? 0 : float.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);

    /// <summary>
    /// The text without the blank lines and spaces around it; tabs, which indent code in the
    /// Markdown, are kept.
    /// </summary>
    public static string ToTrimedTextForHtmlPreserveTabs(this string text) => text?.Trim(' ', '\r', '\n');

    public static IReadOnlyCollection<string> ToSourceList(this IEnumerable<string> references) =>
        references.ToReadOnlyCollectionOrEmpty();

    public static IReadOnlyCollection<string> ToAliasesList(this IEnumerable<string> sources) =>
        sources.ToReadOnlyCollectionOrEmpty();

    public static IReadOnlyCollection<T> ToReadOnlyCollectionOrEmpty<T>(this IEnumerable<T> source) =>
        source?.ToArray() ?? Array.Empty<T>();
}
