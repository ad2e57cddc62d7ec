using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace AI.Entitys.Configs
{
    /// <summary>
    /// One classification defect of the recipe: the class of the model, the grade it gives, its
    /// colour, and the segmentation defects judged with it (Selects).
    /// </summary>
    public class ConfigCLSDefectEntity : INotifyPropertyChanged
    {
        public string TypeLabel { get; set; }

        public string Type { get; set; }

        public string Group { get; set; }

        public string ShowColor { get; set; }

        public double GrayValue { get; set; }

        /// <summary>
        /// The Value of the quality grade that the defect gives.
        /// </summary>
        public int Level { get; set; }

        private bool isOk = true;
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

        public List<CLSDefectEntity> Selects { get; set; } = new List<CLSDefectEntity>();

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
