// Plain stand-in for the network runner of Zalsalix.Vision.AI.dll (see HDevelopExportDL.cs), which
// PyTorchEx calls by reflection. The model file (solar_cell_cls.onnx) is read as "key=value"
// lines: class_names (classification) and segmentation_class_names, comma-separated. A pixel value
// v counts as f = v / 255: a classification falls in class floor(f * classes) of the mean f and
// scores each class by its distance to it; a segmentation labels each pixel (its first channel)
// floor(f * (classes + 1)), 0 being the background.
public class PyTorchHelper
{
    private string[] clsDefects;
    private string[] segDefects;

    public void InitModel(string modelPath, bool isCpu)
    {
        if (!File.Exists(modelPath))
        {
            throw new FileNotFoundException("model file not found", modelPath);
        }
        var values = File.ReadAllLines(modelPath).Where(l => l.Contains('='))
            .ToDictionary(l => l.Split('=', 2)[0].Trim(), l => l.Split('=', 2)[1].Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries));
        clsDefects = values.GetValueOrDefault("class_names", Array.Empty<string>());
        segDefects = values.GetValueOrDefault("segmentation_class_names", Array.Empty<string>());
    }

    public string[] GetCLSDefects()
    {
        return clsDefects;
    }

    public string[] GetSEGDefects()
    {
        return segDefects;
    }

    public void GetCLSResult(byte[] data, int height, int width, int channel, out int id, out float[] scores)
    {
        if (clsDefects == null || clsDefects.Length == 0)
        {
            throw new InvalidOperationException("no classification model loaded");
        }
        int n = clsDefects.Length;
        double f = data.Take(height * width * channel).Average(b => (double)b) / 255;
        id = Math.Min((int)(f * n), n - 1);
        double[] raw = Enumerable.Range(0, n).Select(i => 1 - Math.Abs(f - (i + 0.5) / n)).ToArray();
        scores = raw.Select(s => (float)(s / raw.Sum())).ToArray();
    }

    public void GetLongSEGResult(byte[] data, int height, int width, int channel, out long[] result)
    {
        if (segDefects == null)
        {
            throw new InvalidOperationException("no segmentation model loaded");
        }
        int labels = segDefects.Length + 1;
        result = new long[height * width];
        for (int i = 0; i < result.Length; i++)
        {
            result[i] = Math.Min(data[i * channel] * labels / 256, labels - 1);
        }
    }
}
