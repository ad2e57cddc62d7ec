/*
 * Project source of type File, set by its constructor, that carries the scan target name under the
 * JSON key scanTargetName.
 */
using Messages.DataContracts.VFS.Enums;

using Newtonsoft.Json;

namespace AI.Enterprise.Contracts.Model.ProjectWizard
{
    public class ProjectFileSourceModel : ProjectSourceModel
    {
        public ProjectFileSourceModel() => SourceType = SourceType.File;

        [JsonProperty("scanTargetName")]
        public string ScanTargetName { get; set; } = null!;
    }
}
