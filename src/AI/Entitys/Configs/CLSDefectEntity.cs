using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace AI.Entitys.Configs
{
    /// <summary>
    /// A segmentation defect as chosen under a classification defect, with its own rule items
    /// (Items) and the rule items in use (Selects).
    /// </summary>
    public class CLSDefectEntity : INotifyPropertyChanged
    {
        public string TypeLabel { get; set; }

        public string BigGroup { get; set; }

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

        public List<ConfigItemEntity> Items { get; set; } = new List<ConfigItemEntity>();

        public List<ConfigItemEntity> Selects { get; set; } = new List<ConfigItemEntity>();

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
