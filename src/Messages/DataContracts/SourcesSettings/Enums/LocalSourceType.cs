/*
 * How a project's local sources were given, as SourcesSettings records.
 */
namespace Messages.DataContracts.SourcesSettings.Enums
{
    public enum LocalSourceType
    {
    }
}
