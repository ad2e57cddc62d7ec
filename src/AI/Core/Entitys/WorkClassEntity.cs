using AI.Entitys.Configs;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace AI.Core.Entitys
{
    /// <summary>
    /// The shifts (WorkClassConfig.xml): the first shift's start and one item per shift (Label the
    /// name, Value its start hour, Tip a note).
    /// </summary>
    public class WorkClassEntity
    {
        public int StarHour { get; set; }

        public int StarMinite { get; set; }

        /// <summary>
        /// The first shift's start in decimal hours, e.g. 8:30 gives 8.5.
        /// </summary>
        [XmlIgnore]
        public double StarTime => StarHour + StarMinite / 60.0;

        public List<ItemEntity> Items { get; set; } = new List<ItemEntity>();
    }
}
