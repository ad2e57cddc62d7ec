using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace AI.Entitys
{
    /// <summary>
    /// One segmentation defect of the recipe: its label and type (the segmentation class), the
    /// grade it gives, its colour, its measures (Child), its rule items (Items) and the rule items
    /// in use (Selects).
    /// </summary>
    public class ConfigSEGDefectEntity : INotifyPropertyChanged
    {
        public string TypeLabel { get; set; }

        /// <summary>
        /// Segmentation class of the model.
        /// </summary>
        public string Type { get; set; }

        public string Group { get; set; }

        public string Priority { get; set; }

        /// <summary>
        /// Colour name, such as Red.
        /// </summary>
        public string ShowColor { get; set; }

        /// <summary>
        /// Empty for the defects the recipe comes with, "N" for one added on the defect screen.
        /// </summary>
        public string CreatBy { get; set; }

        /// <summary>
        /// Label value of the class in the segmentation image.
        /// </summary>
        public double GrayValue { get; set; }

        /// <summary>
        /// The Value of the quality grade that the defect gives.
        /// </summary>
        public int Level { get; set; }

        public bool Used { get; set; }

        private bool isOk = true;
        /// <summary>
        /// Result of the last inspected cell: false when the defect was found.
        /// </summary>
        [XmlIgnore]
        public bool IsOk
        {
            get { return isOk; }
            set
            {
                isOk = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsOk)));
            }
        }

        public List<ConfigItemEntity> Child { get; set; } = new List<ConfigItemEntity>();

        public List<ConfigItemEntity> Items { get; set; } = new List<ConfigItemEntity>();

        public List<ConfigItemEntity> Selects { get; set; } = new List<ConfigItemEntity>();

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
