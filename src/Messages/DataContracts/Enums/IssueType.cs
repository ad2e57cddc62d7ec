namespace Messages.DataContracts.Enums
{
    /// <summary>
    /// Kind of a found issue; holds the names of every model generation that reads it.
    /// </summary>
    public enum IssueType
    {
        Vulnerability,
        PatternMatching,
        ConfigurationFlaw,
        SecretsLeak,
        VulnerableComponent,
        BinaryFingerprint,
        License,
        BadPractice,
        Cve,
        Secret,
        FileCryptocurrency,
        Stack,
        Heap,
        Pointer,
        Memory,
        Null,
        Fingerprint,
        Taint,
        Segment,
        DataLeak,
        BlackBox,
        Sca,
        WhiteBox,
        SourceComposition,
        PackageComposition,
        WebSiteComposition,
        SourceFingerprint,
        SAST_Vulnerability,
        SAST_Vulnerability_Rule,
        SAST_Vulnerability_Alert,
        Config,
        PM_Vulnerability,
        DAST_Vulnerability
    }
}
