/*
 * Keeps one shared vision configuration in a static field; ReadConfig replaces it from
 * Config/DeepLearningConfig.xml, relative to the working directory, and SaveConfig writes it back.
 */
using AI.DeepLearning.Entitys;
using AI.Tools;

namespace AI.DeepLearning
{
    public class Config
    {
        private static string Folder = "Config/";
        private static string ConfigFile = "DeepLearningConfig.xml";

        public static DeepLearningEntity SingleVisionConfig = new DeepLearningEntity();

        public static void SaveConfig()
        {
            XMLOperate.SaveToXml(Folder + ConfigFile, SingleVisionConfig);
        }

        public static void ReadConfig()
        {
            XMLOperate.LoadFromXml(Folder + ConfigFile, out SingleVisionConfig);
        }
    }
}
