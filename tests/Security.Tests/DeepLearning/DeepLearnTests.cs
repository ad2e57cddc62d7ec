/*
 * Drives DeepLearn end to end on a synthetic cell image. Init replaces the static step
 * configuration, saves it, creates DeepLearn with a model folder and run mode, and initialises it.
 * Run then fills the cell's classification and segmentation results. The model files are small
 * text files listing type, class names and image dimensions. The mode decides which file is looked
 * for: model_best2.hdl and model_best.hdl for Halcon, solar_cell_cls.onnx otherwise.
 */
using AI.DeepLearning;
using AI.DeepLearning.Entitys;
using AI.DeepLearning.VisionDll;
using AI.Entitys;
using HalconDotNet;
using Xunit;

namespace Security.Tests.DeepLearning;

// DeepLearn's step configuration is static and lives in Config/ under the working folder, so these
// run one at a time.
public class DeepLearnTests
{
    /// <summary>
    /// The order matters: index 1, "暗片", is the class expected to win at 460 and 494.
    /// </summary>
    private static readonly string[] Classes = { "OK", "暗片", "隐裂" };

    /// <summary>A 64 x 64 cell of grey 110 with a 10 x 10 patch of 230 at rows and columns 20..29.</summary>
    private static CellEntity Cell()
    {
        var pixels = new byte[64 * 64];
        for (int i = 0; i < pixels.Length; i++)
        {
            // Pixel i sits at row i / 64 and column i % 64. For example i = 1300 is row 20, column
            // 20, and gets 230. The mean is (100 × 230 + 3996 × 110) / 4096 ≈ 112.9, matching
            // AvgGrayValue "113".
            pixels[i] = (byte)(i / 64 is >= 20 and < 30 && i % 64 is >= 20 and < 30 ? 230 : 110);
        }
        var cell = new CellEntity { ID = "cell-1" };
        cell.Image = new ImageEntity { ImageObject = HalconTools.GetHalconImage(pixels, 64, 64), Width = 64, Height = 64, Buff = pixels, AvgGrayValue = "113" };
        cell.DeepLearningCLSResult.AddRange(Classes.Select(c => new DeepLearningCLSResultEntity { DefectName = c }));
        // Run fills RegionsResult of this single segmentation entry, which is read at 461.
        cell.DeepLearningSEGResult.Add(new DeepLearningResultEntity { GrayValue = 1, DefectName = "隐裂" });
        return cell;
    }

    private static DeepLearn Init(string runMode, string modelFolder, List<string> messages, params string[] steps)
    {
        // The configuration is replaced and saved before DeepLearn is created, so each test starts
        // from its own step list, with indexes from 1.
        Config.SingleVisionConfig = new DeepLearningEntity();
        Config.SingleVisionConfig.VisionEntities.AddRange(steps.Select((s, i) => new VisionEntity { Label = s, Index = i + 1 }));
        Config.SaveConfig();
        var deepLearn = new DeepLearn();
        // The lock guards the shared list in case the event is raised from more than one thread.
        deepLearn.NewMsgEvent += m => { lock (messages) messages.Add(m); };
        deepLearn.SetParams(modelFolder, AppContext.BaseDirectory, true, runMode, "OK", "暗片", 200, 50);
        deepLearn.Init();
        return deepLearn;
    }

    [Fact]
    public void HalconModeClassifiesAndSegmentsTheCellThroughTheModels()
    {
        string models = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllLines(Path.Combine(models, "model_best2.hdl"), new[] { "type=classification", "class_names=" + string.Join(",", Classes), "image_dimensions=32,32,1" });
        File.WriteAllLines(Path.Combine(models, "model_best.hdl"), new[] { "type=segmentation", "class_names=background,crack", "image_dimensions=32,32,1" });
        var deepLearn = Init("Halcon", models, new List<string>(), "分类", "分割");
        var cell = Cell();

        Assert.Equal(Classes, deepLearn.GetCLSClasses());
        // Halcon mode with both the "分类" and "分割" steps runs classification and segmentation.
        Assert.True(deepLearn.Run(cell));

        // The mean grey 113 falls in the middle third of the model's range.
        Assert.Equal("暗片", cell.CLSResultValue);
        var region = Assert.Single(cell.DeepLearningSEGResult[0].RegionsResult);
        // The patch is 100 pixels. Each side is scaled by 0.025, giving 100 × 0.025 × 0.025 =
        // 0.0625, compared to six decimals.
        Assert.Equal(100 * 0.025 * 0.025, region.Area, 6);
        Assert.Equal((24, 24), (region.XCenter, region.YCenter));
        Assert.Equal(230, region.GrayMean);
        Assert.InRange(region.Lenght, 0.3, 0.36);
        // Every contour point lies on the patch border, at row or column 20 or 29.
        Assert.All(region.XldPoints, p => Assert.True(p.X is 20 or 29 || p.Y is 20 or 29));

        // Without a loaded AOI library the segmentation fails instead of leaving the cell clean.
        var aoi = GlobalVision.aoivision;
        // Swapping in a fresh AOIVisionLorvebexEx takes away the loaded library. The original is
        // put back in finally so other tests keep it.
        GlobalVision.aoivision = new AOIVisionLorvebexEx();
        try
        {
            Assert.False(deepLearn.Run(Cell()));
        }
        finally
        {
            GlobalVision.aoivision = aoi;
        }
    }

    [Fact]
    public void OtherModesClassifyTheCellThroughTheNetworkRunner()
    {
        string models = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllLines(Path.Combine(models, "solar_cell_cls.onnx"), new[] { "class_names=" + string.Join(",", Classes), "segmentation_class_names=隐裂" });
        var deepLearn = Init("pytorch", models, new List<string>(), "分类");
        var cell = Cell();

        Assert.Equal(Classes, deepLearn.GetCLSClasses());
        Assert.True(deepLearn.Run(cell));

        Assert.Equal("暗片", cell.CLSResultValue);
        // The result image holds three bytes per pixel: 64 × 64 × 3 = 12288.
        Assert.Equal(64 * 64 * 3, cell.ResultImage.PixelByteData.Length);
        // The class at index 1 has the highest confidence of all the results.
        Assert.Equal(cell.DeepLearningCLSResult.Max(r => r.Confidence), cell.DeepLearningCLSResult[1].Confidence);
    }

    [Fact]
    public void AMissingModelFileGivesTheCodesError()
    {
        string empty = Directory.CreateTempSubdirectory().FullName;
        var messages = new List<string>();

        // In pytorch mode a missing onnx file is reported through NewMsgEvent, and Init does not
        // throw.
        Init("pytorch", empty, messages, "分类");
        Assert.Contains(messages, m => m.StartsWith("[算法]初始化模型错误") && m.Contains("solar_cell_cls.onnx"));

        // With lowercase "halcon" the same empty folder makes Init throw instead, naming the
        // classification model file.
        var error = Assert.Throws<HOperatorException>(() => Init("halcon", empty, messages, "分类"));
        Assert.Contains("model_best2.hdl", error.Message);
    }
}
