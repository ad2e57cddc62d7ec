using AI.Core.Entitys;
using AI.Entitys;
using AI.Entitys.Configs;

namespace AI.Core.Global
{
    /// <summary>
    /// The settings and statistics that the screens show and edit.
    /// </summary>
    public class XMLConfigs
    {
        public CellConfigs CellConfig { get; set; } = new CellConfigs();

        public TestEntity TestConfig { get; set; } = new TestEntity();

        public WorkClassEntity WorkClassConfig { get; set; } = new WorkClassEntity();

        public DataSetEntity DataSetEntity { get; set; } = new DataSetEntity();
    }
}
