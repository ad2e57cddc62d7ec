/*
 * Declares an XML-serializable list of vision steps, each with a label, an index, input and output
 * text, and a tuple parameter string.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace AI.DeepLearning.Entitys
{
    public class DeepLearningEntity
    {
        /// <summary>
        /// [XmlElement] writes each entry as a repeated element with no wrapping list element.
        /// </summary>
        [XmlElement]
        public List<VisionEntity> VisionEntities { get; set; } = new List<VisionEntity>();
    }

    public class VisionEntity
    {
        public string Label { get; set; }

        public int Index { get; set; }

        public string Input { get; set; }

        public string Output { get; set; }
        public string TuplePara { get; set; }
    }
}
