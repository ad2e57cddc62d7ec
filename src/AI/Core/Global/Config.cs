using AI.Core.Entitys;
using AI.Entitys;
using AI.Entitys.Configs;
using AI.Tools;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace AI.Core.Global
{
    /// <summary>
    /// The station's settings, loaded once from the files below (a missing file gives empty
    /// settings): the operator settings and the shifts, and the defect and grade settings of the
    /// current recipe, which lives in its own folder under Config/Recipes. The statistics start
    /// empty but for a zero count of each grade.
    /// </summary>
    public static class Config
    {
        private const string RecipeFolder = "Config/Recipes";

        public static string TestConfigPath { get; set; } = "Config/TestConfig.xml";

        public static string WorkClassConfigPath { get; set; } = "Config/WorkClassConfig.xml";

        public static string CellConfigPath => Path.Combine(RecipeFolder, RepiceName, "CellConfig.xml");

        public static XMLConfigs XMLConfig { get; set; }

        /// <summary>
        /// The current recipe; kept in the operator settings, so it takes effect at the next start.
        /// </summary>
        public static string RepiceName
        {
            get { return XMLConfig.TestConfig.RepiceName.Value; }
            set { XMLConfig.TestConfig.RepiceName.Value = value; }
        }

        /// <summary>
        /// The recipe folders under Config/Recipes.
        /// </summary>
        public static List<string> RecipeNames
        {
            get
            {
                if (!Directory.Exists(RecipeFolder))
                    return new List<string>();
                return Directory.GetDirectories(RecipeFolder).Select(Path.GetFileName).OrderBy(s => s).ToList();
            }
        }

        static Config()
        {
            XMLConfig = new XMLConfigs();
            XMLOperate.LoadXMLConfig(TestConfigPath, out TestEntity test);
            XMLConfig.TestConfig = test;
            XMLOperate.LoadXMLConfig(WorkClassConfigPath, out WorkClassEntity workClass);
            XMLConfig.WorkClassConfig = workClass;
            XMLOperate.LoadXMLConfig(CellConfigPath, out CellConfigs cell);
            cell.ResetItems();
            XMLConfig.CellConfig = cell;
            // The grade statistics start at zero, one entry per grade, as the grade views read them
            // by the grade's index.
            foreach (var quality in cell.Qualitys)
            {
                XMLConfig.DataSetEntity.Qualitys.Add(new ConfigItemEntity { Label = quality.Label, Value = "0" });
                XMLConfig.DataSetEntity.QualitysPercent.Add(new ConfigItemEntity { Label = quality.Label, Value = "0" });
            }
        }
    }
}
