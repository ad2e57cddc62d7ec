/*
 * Exercises the static camera Config in three ways: saving camera entities as XML under Config/,
 * reading them back by their stored type names, and driving CameraHelp from a saved config to grab
 * one frame per camera type. Configure writes a config to disk and then clears the one in memory,
 * so every check after it reads what was saved. The Theory also sets process-wide environment
 * variables for the frame-grabber SDK roots.
 */
using AI.Cameras;
using AI.Cameras.Entitys;
using Xunit;

namespace Security.Tests.Cameras;

// The camera configuration is static and lives in Config/ under the working folder, so these run
// one at a time.
public class CameraTests
{
    /// <summary>
    /// Replacing CameraConfig after SaveConfig leaves nothing in memory, so ReadConfig or SetParam
    /// must work from the files.
    /// </summary>
    private static void Configure(params CameraParamEntity[] cameras)
    {
        Config.CameraConfig = new CameraConfigEntity();
        foreach (var camera in cameras)
        {
            Config.CameraConfig.AddCamera(camera);
        }
        Config.SaveConfig();
        Config.CameraConfig = new CameraConfigEntity();
    }

    [Fact]
    public void TheConfigIsSavedAsXmlAndReadBack()
    {
        var hik = new HikVisonCameraParamEntity();
        hik.CameraName.Value = "Top";
        hik.SerialNumber.Value = "HIK00001";
        hik.TRGMode.Value = nameof(CameraTrgMode.IO);
        hik.IsBestFrame.Value = "是";
        var dalsa = new DalsaCameraParamEntity();
        dalsa.CameraName.Value = "Line";
        dalsa.ExposureTime.Value = "1500";
        Configure(hik, dalsa);

        // Each camera gets a numbered file, so the second of the two is saved as Camera2.xml.
        Assert.True(File.Exists("Config/Cameras/Camera2.xml"));
        Config.ReadConfig();

        Assert.Equal(new[] { typeof(HikVisonCameraParamEntity).FullName, typeof(DalsaCameraParamEntity).FullName }, Config.CameraConfig.CameraTypes);
        var top = Assert.IsType<HikVisonCameraParamEntity>(Config.CameraConfig.Cameras[0]);
        Assert.Equal("Top", top.CameraName.Value);
        // Parameter values are stored as text and read back through ToEnum and explicit casts to
        // string and int.
        Assert.Equal(CameraTrgMode.IO, top.TRGMode.ToEnum<CameraTrgMode>());
        Assert.Equal("HIK00001", (string)top.SerialNumber);
        Assert.Equal(1500, (int)Assert.IsType<DalsaCameraParamEntity>(Config.CameraConfig.Cameras[1]).ExposureTime);
        // GetCameras lists the known camera types, including ones that are not in this config.
        Assert.Contains(typeof(VisionKitCameraParamEntity), Config.GetCameras());

        // A saved type that is no longer known keeps its numbered file, so the camera after it
        // still reads its own file and the type list stays in step with the cameras.
        Configure(hik, new Do3ThinkCameraParamEntity(), dalsa);
        // Renames the middle type in CameraTypes.xml to a type that does not exist, before the
        // config is read back.
        File.WriteAllText("Config/CameraTypes.xml", File.ReadAllText("Config/CameraTypes.xml")
            .Replace(typeof(Do3ThinkCameraParamEntity).FullName, "AI.Cameras.Entitys.RetiredCameraParamEntity"));
        Config.ReadConfig();
        // The unknown middle camera is dropped, leaving two names and two types.
        Assert.Equal(new[] { "Top", "Line" }, Config.CameraConfig.Cameras.Select(c => c.CameraName.Value));
        Assert.Equal(1500, (int)Assert.IsType<DalsaCameraParamEntity>(Config.CameraConfig.Cameras[1]).ExposureTime);
        Assert.Equal(new[] { typeof(HikVisonCameraParamEntity).FullName, typeof(DalsaCameraParamEntity).FullName }, Config.CameraConfig.CameraTypes);
    }

    [Theory]
    [InlineData(typeof(HikVisonCameraParamEntity), "HIK00001", "PixelType_Gvsp_Mono8")]
    [InlineData(typeof(DalsaCameraParamEntity), "", "Mono8")]
    [InlineData(typeof(IKapBoardCameraParamEntity), "", null)]
    [InlineData(typeof(DaHuaCameraParamEntity), "", "Gray")]
    [InlineData(typeof(Do3ThinkCameraParamEntity), "DVP00001", "FORMAT_MONO")]
    [InlineData(typeof(VisionKitCameraParamEntity), "VK00001", "MONO8")]
    public async Task CameraHelpGrabsAFrameThroughThePartTheConfigNames(Type entityType, string serial, string frameType)
    {
        // Where the frame-grabber SDKs find their camera files.
        string sdk = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(Path.Combine(sdk, "CamFiles"));
        File.WriteAllText(Path.Combine(sdk, "CamFiles", "line.vlcf"), "");
        Environment.SetEnvironmentVariable("ITEK_ROOT", sdk);
        Environment.SetEnvironmentVariable("SAPERADIR", sdk);

        var camera = (CameraParamEntity)Activator.CreateInstance(entityType);
        camera.CameraName.Value = "Camera1";
        camera.CameraIndex.Value = "1";
        camera.SerialNumber.Value = serial;
        camera.ExposureTime.Value = "2000";
        camera.TRGMode.Value = nameof(CameraTrgMode.SoftWare);
        camera.TokTime.Value = "3000";
        Configure(camera);

        var help = new CameraHelp();
        // RunContinuationsAsynchronously keeps the awaiting test off the thread that raises
        // NewImagesEvent, and TrySetResult lets later frames arrive without throwing.
        var images = new TaskCompletionSource<List<ResultStuct>>(TaskCreationOptions.RunContinuationsAsynchronously);
        help.NewImagesEvent += result => images.TrySetResult(result);
        help.SetParam();
        help.Open();
        help.TrigerImages();
        // Waits at most 10 s for a frame. Close runs before the asserts, so the camera is closed
        // whether or not a frame came.
        bool arrived = await Task.WhenAny(images.Task, Task.Delay(TimeSpan.FromSeconds(10))) == images.Task;
        help.Close();

        Assert.True(arrived, "no frame reached NewImagesEvent");
        var frame = Assert.Single(await images.Task);
        Assert.True(frame.IsOK);
        Assert.Equal(frameType, frame.Image.Type);
        // A 640×480 frame with one byte per pixel fills 307200 bytes.
        Assert.Equal((640, 480), (frame.Image.Width, frame.Image.Height));
        Assert.Equal(640 * 480, frame.Image.Buffer.Length);
        // The stand-ins' pattern: pixel (x, y) of frame n is x + y + n.
        byte n = frame.Image.Buffer[0];
        // Pixel (3, 2) sits at offset 2·640+3 = 1283 and holds n+5. The last pixel, (639, 479),
        // holds n+1118, which the byte cast wraps to n+94 modulo 256.
        Assert.Equal((byte)(n + 3 + 2), frame.Image.Buffer[2 * 640 + 3]);
        Assert.Equal((byte)(n + 639 + 479), frame.Image.Buffer[^1]);
    }
}
