namespace AI.Enterprise.Configuration
{
    /// <summary>
    ///  Класс-константа с версиями API
    /// </summary>
    public static class ApiVersions
    {
        /// <summary>
        ///  Номер актуальной версии API
        /// </summary>
        public const string CurrentVersionNumber = "12";

        /// <summary>
        ///  Номер предыдущей версии API
        /// </summary>
        public const string PreviousVersionNumber = "11";
    }
}
