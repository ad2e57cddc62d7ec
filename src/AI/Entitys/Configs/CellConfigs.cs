using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;

namespace AI.Entitys.Configs
{
    /// <summary>
    /// The defect and grade settings of a recipe (CellConfig.xml).
    /// </summary>
    public class CellConfigs
    {
        public ObservableCollection<ConfigSEGDefectEntity> SEGDefects { get; set; } = new ObservableCollection<ConfigSEGDefectEntity>();

        public ObservableCollection<ConfigCLSDefectEntity> CLSDefects { get; set; } = new ObservableCollection<ConfigCLSDefectEntity>();

        /// <summary>
        /// Quality grades: Label, Value (the level a defect gives), Unit (colour), Group (signal).
        /// </summary>
        public ObservableCollection<ConfigItemEntity> Qualitys { get; set; } = new ObservableCollection<ConfigItemEntity>();

        /// <summary>
        /// The grades as the grade editor edits them: the same list as Qualitys.
        /// </summary>
        [XmlIgnore]
        public ObservableCollection<ConfigItemEntity> QualitysSave
        {
            get { return Qualitys; }
            set { Qualitys = value; }
        }

        /// <summary>
        /// Groups of the segmentation defects, in the order the screens show them.
        /// </summary>
        public List<string> DefectGroups { get; set; } = new List<string>();

        public List<string> CLSDefectGroups { get; set; } = new List<string>();

        /// <summary>
        /// Segmentation classes a defect can be of.
        /// </summary>
        public List<string> DefectTypes { get; set; } = new List<string>();

        /// <summary>
        /// The segmentation defects in use; ResetItems fills it from SEGDefects.
        /// </summary>
        [XmlIgnore]
        public List<ConfigSEGDefectEntity> DefectsUsed { get; set; } = new List<ConfigSEGDefectEntity>();

        public void ResetItems()
        {
            DefectsUsed = SEGDefects.Where(s => s != null && s.Used).ToList();
        }
    }
}
