using AI.Core.Config;
using AI.Entitys.Configs;

namespace AI.Core.Entitys
{
    /// <summary>
    /// The operator settings (TestConfig.xml): triggering, which images are saved where and how
    /// their files are named, what the result view shows, and the current recipe.
    /// </summary>
    public class TestEntity
    {
        public ItemEntity AutoTrg { get; set; } = new ItemEntity { Label = "自动触发", Value = "False", ValueList = new[] { "True", "False" } };

        public ItemEntity NoCpp { get; set; } = new ItemEntity { Label = "NoCpp", Value = "False", ValueList = new[] { "True", "False" } };

        public ItemEntity SaveAllIamge { get; set; } = new ItemEntity { Label = "保存所有图片", Value = "False" };

        public ItemEntity SaveDefectIamge { get; set; } = new ItemEntity { Label = "保存缺陷图片", Value = "True" };

        public ItemEntity ShowCellInfo { get; set; } = new ItemEntity { Label = "显示舟管信息", Value = "False", ValueList = new[] { "True", "False" } };

        public ItemEntity IsShowAvgGray { get; set; } = new ItemEntity { Label = "显示平均灰度", Value = "False", ValueList = new[] { "True", "False" } };

        public ItemEntity CloneImageFolder { get; set; } = new ItemEntity { Label = "原图文件夹", Value = @"D:\CloneImages\" };

        public ItemEntity SaveIamgeFloder { get; set; } = new ItemEntity { Label = "结果图文件夹", Value = @"D:\SaveImages\" };

        public ItemEntity RepiceName { get; set; } = new ItemEntity { Label = "配方", Value = "Default" };

        /// <summary>
        /// Parts of a saved image's file name.
        /// </summary>
        public SaveResultImagesEntity saveImageName { get; set; } = new SaveResultImagesEntity();

        /// <summary>
        /// Parts of a saved image's folder.
        /// </summary>
        public SaveResultImagesEntity saveImagePath { get; set; } = new SaveResultImagesEntity();
    }
}
