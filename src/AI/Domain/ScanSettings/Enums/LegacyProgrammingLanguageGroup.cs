namespace AI.Domain.ScanSettings.Enums
{
    /// <summary>
    /// Language group of the legacy settings file. None is 0: the converter reads an unknown
    /// display name as None.
    /// </summary>
    public enum LegacyProgrammingLanguageGroup
    {
        None,
        CSHARP_PORTABLE,
        CSHARP_WINDOWS,
        JavaScript,
        EcmaScript,
        JavaScriptTypeScript,
        Java,
        Go,
        Php,
        Python,
        Ruby,
        NetCsharpVB,
        VisualBasic,
        Jsa,
        LongTail
    }
}
