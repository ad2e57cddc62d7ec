using AI.Entitys.Configs;
using System.Xml.Serialization;

namespace AI.Entitys
{
    /// <summary>
    /// One rule item of a defect (a measure such as 面积 with its limits), or one grade or one
    /// statistic: a settings item with a measure type, a rule group (BigGroup) and a range.
    /// </summary>
    public class ConfigItemEntity : ItemEntity
    {
        private string bigGroup;
        /// <summary>
        /// Rule group: the items of one BigGroup are judged together.
        /// </summary>
        [XmlAttribute]
        public string BigGroup
        {
            get { return bigGroup; }
            set { SetProperty(ref bigGroup, value); }
        }

        private string type;
        /// <summary>
        /// Measure type, such as 面积, 数量 or 长度.
        /// </summary>
        [XmlAttribute]
        public string Type
        {
            get { return type; }
            set { SetProperty(ref type, value); }
        }

        private double min = -1;
        /// <summary>
        /// Lower limit; -1 means none.
        /// </summary>
        [XmlAttribute]
        public double Min
        {
            get { return min; }
            set { SetProperty(ref min, value); }
        }

        private double max = -1;
        /// <summary>
        /// Upper limit; -1 means none.
        /// </summary>
        [XmlAttribute]
        public double Max
        {
            get { return max; }
            set { SetProperty(ref max, value); }
        }

        private bool hasMin;
        [XmlAttribute]
        public bool HasMin
        {
            get { return hasMin; }
            set { SetProperty(ref hasMin, value); }
        }

        private bool hasMax;
        [XmlAttribute]
        public bool HasMax
        {
            get { return hasMax; }
            set { SetProperty(ref hasMax, value); }
        }

        private bool isEnable = true;
        [XmlAttribute]
        public bool IsEnable
        {
            get { return isEnable; }
            set { SetProperty(ref isEnable, value); }
        }
    }
}
