/*
 * Holds an optional project name and an optional language, the language read and written as its
 * enum name.
 */
using Messages.DataContracts.PmTaint;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Models.Project;

public class ProjectSortingOptionsModel
{
    public string? ProjectName { get; set; }

    [JsonConverter(typeof(StringEnumConverter))]
    public ProgrammingLanguages? Languages { get; set; }
}
