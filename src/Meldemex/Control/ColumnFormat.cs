/*
 * Names the ways a column can show its values: none, a check, a password, a bar, a custom format,
 * or one of many number and date-time styles. A column keeps its choice in ColumnHeader.Format,
 * which starts at None.
 */
namespace Meldemex.Control
{
    /// <summary>
    /// How the values of a column are shown.
    /// </summary>
    public enum ColumnFormat
    {
        None,
        Check,
        Password,
        Bar,
        Custom,
        Currency,
        Exponential,
        FixedPoint,
        General,
        Number,
        Percent,
        RoundTrip,
        HexaDecimal,
        DecimalNumber,
        CustomDateTime,
        ShortDate,
        LongDate,
        ShortTime,
        LongTime,
        FullDateShortTime,
        FullDateLongTime,
        GeneralDateShortTime,
        GeneralDateLongTime,
        RoundTripDateTime,
        RFC1123,
        SortableDateTime,
        UniversalSortableDateTime,
        UniversalFullDateTime
    }
}
