namespace Messages.DataContracts
{
    public enum ProgrammingLanguage
    {
        NotSpecified,
        DotNet,
        CSharp,
        JsaDotNetCSharp,
        VbNet,
        Php,
        Java,
        JavaScript,
        PlSql,
        TSql,
        MySql,
        C,
        CPlusPlus,
        ObjectiveC,
        Swift,
        Python,
        Go,
        Kotlin,
        KotlinGradle,
        SourceCode,
        Dockerfile,
        Yaml,
        /// <summary>
        /// The only language of a missing or expired licence (021).
        /// </summary>
        Frozen
    }
}
