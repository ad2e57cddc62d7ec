/*
 * The language groups Java, DotNetFramework and DotNetCore, with the values 0, 1 and 2.
 */
namespace AI.Domain.ScanSettings.Enums
{
    public enum ProgrammingLanguageGroup
    {
        Java,
        DotNetFramework,
        DotNetCore
    }
}
