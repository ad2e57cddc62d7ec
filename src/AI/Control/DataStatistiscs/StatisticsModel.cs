/*
 * Plain data holders with lowercase name and value properties: one holds a series of decimal
 * values, one a single integer count, and one a count paired with percent text.
 */
using System.Collections.Generic;

namespace AI.Control.DataStatistiscs
{
    public class StaticsticsLineModel
    {
        public string name { get; set; }
        public List<decimal> value { get; set; }
    }

    public class StaticsticsModel
    {
        public string name { get; set; }
        public int value { get; set; }
    }
    public class StaticsticsCountModel
    {
        public string name { get; set; }
        public int value { get; set; }
        public string percent { get; set; }
    }
}
