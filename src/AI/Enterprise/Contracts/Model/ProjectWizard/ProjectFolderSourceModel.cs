/*
 * Project source of type Folder, set by its constructor, that carries the scan target name under
 * the JSON key scanTargetName.
 */
using Messages.DataContracts.VFS.Enums;

using Newtonsoft.Json;

namespace AI.Enterprise.Contracts.Model.ProjectWizard
{
    public class ProjectFolderSourceModel : ProjectSourceModel
    {
        public ProjectFolderSourceModel() => SourceType = SourceType.Folder;

        [JsonProperty("scanTargetName")]
        public string ScanTargetName { get; set; } = null!;
    }
}
