using System.Collections.Generic;

namespace AI.Entitys
{
    /// <summary>
    /// Running statistics of the inspected cells. Each entry's Label names a grade or a defect and
    /// its Value holds the count or the percentage; DefectsPointsXYCenter holds "(x|y)" centres,
    /// comma separated, and DefectHourStatistics the counts by hour.
    /// </summary>
    public class DataSetEntity
    {
        public List<ConfigItemEntity> Qualitys { get; set; } = new List<ConfigItemEntity>();

        public List<ConfigItemEntity> QualitysPercent { get; set; } = new List<ConfigItemEntity>();

        public List<ConfigItemEntity> ClassDefects { get; set; } = new List<ConfigItemEntity>();

        public List<ConfigItemEntity> ClassDefectsPercent { get; set; } = new List<ConfigItemEntity>();

        public List<ConfigItemEntity> DropDefects { get; set; } = new List<ConfigItemEntity>();

        public List<ConfigItemEntity> DropDefectsPercent { get; set; } = new List<ConfigItemEntity>();

        public List<ConfigItemEntity> DefectsPointsXYCenter { get; set; } = new List<ConfigItemEntity>();

        public Dictionary<string, List<ConfigItemEntity>> DefectHourStatistics { get; set; } = new Dictionary<string, List<ConfigItemEntity>>();
    }
}
