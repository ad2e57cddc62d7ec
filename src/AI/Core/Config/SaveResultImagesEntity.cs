using System.Collections.Generic;

namespace AI.Core.Config
{
    /// <summary>
    /// The parts of a saved image's file name, or of its folder.
    /// </summary>
    public class SaveResultImagesEntity
    {
        public List<SaveResultImageEntity> saveResults { get; set; } = new List<SaveResultImageEntity>();
    }
}
