/*
 * Checks MoldedImage, which turns image regions into a float input buffer through resizing, mean
 * and scale normalisation, channel order and layout, batching and contour masking. Molder passes
 * one mean and one scale to all three channels and fixes the remaining constructor arguments. Bgr
 * builds an interleaved B, G, R image from a function of x, y and channel. Each test runs Process
 * and then compares DataBuffer.
 */
using AI.Common;
using Xunit;

namespace Security.Tests.Vision;

// MoldedImage runs through the ImageProcessUtilsLib replacement (stubs/ImageProcessUtilsLib).
public class MoldedImageTests
{
    /// <summary>
    /// Below, the first three arguments set the output height, width and channel count, so 4, 4, 1
    /// gives 16 values.
    /// </summary>
    private static MoldedImage Molder(int h, int w, int c, EnumResizeMode mode, EnumMeanValueType meanType, float mean,
        EnumScaleValueType scaleType, float scale, EnumAxisOrder axis, bool reverse = false, bool mask = false, int kernel = 0)
        => new MoldedImage(h, w, c, mode, meanType, mean, mean, mean, scaleType, scale, scale, scale,
            EnumNormalizationType.NoMinMaxScaling, reverse, axis, false, 0, mask, kernel);

    private static RawImage Bgr(int width, int height, Func<int, int, int, byte> value)
    {
        var data = new byte[width * height * 3];
        for (int i = 0; i < data.Length; i++)
        {
            // Byte i belongs to pixel i / 3, which sits at x = pixel % width and y = pixel /
            // width, and to channel i % 3 (0 = B, 1 = G, 2 = R). At width 2, byte 7 is pixel 2 at
            // (0,1), channel 1.
            data[i] = value(i / 3 % width, i / 3 / width, i % 3);
        }
        return new RawImage(data, width, height, EnumColorType.Bgr);
    }

    [Fact]
    public void ColourInputIsScaledIntoRgbPlanes()
    {
        // Pixel n has B, G, R = 10 + 30n, 20 + 30n, 30 + 30n.
        var image = Bgr(2, 2, (x, y, c) => (byte)(10 + 10 * c + 30 * (2 * y + x)));
        // Constant scale 255 divides every value by 255. The expected planes come out in R, G, B
        // order even though reverse is false.
        using var molder = Molder(2, 2, 3, EnumResizeMode.Warp, EnumMeanValueType.NoMean, 0, EnumScaleValueType.ConstantScale, 255, EnumAxisOrder.CHW);

        molder.Process(new InferenceNetworkInputImage(image, new Rect(0, 0, 2, 2)));

        // The R plane holds 30 + 30n for pixels n = 0..3, followed by the G and B planes.
        var expected = new float[] { 30, 60, 90, 120, 20, 50, 80, 110, 10, 40, 70, 100 }.Select(v => v / 255).ToArray();
        Assert.Equal(expected, molder.DataBuffer);
    }

    [Fact]
    public void RegionIsCroppedAndPaddedWithTheMean()
    {
        // Columns 1 to 4 of a 6 x 2 image are 200, the two outer columns 0.
        var image = Bgr(6, 2, (x, y, c) => (byte)(x >= 1 && x <= 4 ? 200 : 0));
        // The 4 by 2 region fits the 4 by 4 output at scale 1, so it fills rows 1 and 2, and the
        // padding rows above and below take the mean of 100.
        using var molder = Molder(4, 4, 1, EnumResizeMode.FitLargeSizeAndPad, EnumMeanValueType.NoMean, 100, EnumScaleValueType.NoScale, 1, EnumAxisOrder.CHW);

        var metas = molder.Process(new InferenceNetworkInputImage(image, new Rect(1, 0, 4, 2)));

        Assert.Equal((1, 2, 0, 4), (metas.MoldTop, metas.MoldHeight, metas.MoldLeft, metas.MoldWidth));
        var expected = Enumerable.Repeat(100f, 4).Concat(Enumerable.Repeat(200f, 8)).Concat(Enumerable.Repeat(100f, 4));
        Assert.Equal(expected, molder.DataBuffer.Select(v => (float)Math.Round(v, 3)));
    }

    [Fact]
    public void BatchSlicesAreStandardisedPerChannel()
    {
        // The fixed seed repeats the pixels on every run. Both images draw from the one generator,
        // so they differ.
        var random = new Random(7);
        var first = Bgr(3, 2, (x, y, c) => (byte)random.Next(256));
        var second = Bgr(3, 2, (x, y, c) => (byte)random.Next(256));
        using var molder = Molder(2, 3, 3, EnumResizeMode.Warp, EnumMeanValueType.CalcMeanPerChannel, 0, EnumScaleValueType.CalcStdPerChannel, 1, EnumAxisOrder.HWC, reverse: true);

        // Two images give two slices of 2 x 3 x 3 = 18 values each, 36 in all.
        molder.Process(new[] { new InferenceNetworkInputImage(first, new Rect(0, 0, 3, 2)), new InferenceNetworkInputImage(second, new Rect(0, 0, 3, 2)) });
        var batch = molder.DataBuffer.ToArray();
        Assert.Equal(36, batch.Length);
        for (int slice = 0; slice < 2; slice++)
        {
            for (int c = 0; c < 3; c++)
            {
                // In HWC layout, channel c of pixel i sits at 3i + c within a slice. A zero mean
                // and a root mean square of 1 in every slice show that each image is standardised
                // on its own, not over the batch.
                var values = Enumerable.Range(0, 6).Select(i => (double)batch[slice * 18 + 3 * i + c]).ToArray();
                Assert.InRange(values.Average(), -1e-4, 1e-4);
                Assert.InRange(Math.Sqrt(values.Select(v => v * v).Average()), 0.999, 1.001);
            }
        }

        molder.Process(new InferenceNetworkInputImage(second, new Rect(0, 0, 3, 2)));
        // Processing the second image alone reproduces its batch slice exactly, so nothing carries
        // over between slices.
        Assert.Equal(batch[18..], molder.DataBuffer);
    }

    [Fact]
    public void ContoursMaskTheImageWithTheirKernel()
    {
        // A rectangle 2 pixels wide and 4 tall against the left edge.
        var contour = new[] { new Point2D(0, 0), new Point2D(1, 0), new Point2D(1, 3), new Point2D(0, 3) };
        // Kernel 1 keeps only the contour's two columns, while kernel 3 widens the kept area by
        // one column.
        foreach (var (kernel, keptColumns) in new[] { (1, 2), (3, 3) })
        {
            var image = Bgr(4, 4, (x, y, c) => 200);
            using var molder = Molder(4, 4, 1, EnumResizeMode.Warp, EnumMeanValueType.NoMean, 0, EnumScaleValueType.NoScale, 1, EnumAxisOrder.CHW, mask: true, kernel: kernel);

            molder.Process(new InferenceNetworkInputImage(image, new Rect(0, 0, 4, 4), 1, new[] { contour }));

            // Pixels outside the mask become 0, identically in all four rows.
            var row = Enumerable.Range(0, 4).Select(x => x < keptColumns ? 200f : 0f);
            Assert.Equal(Enumerable.Repeat(row, 4).SelectMany(r => r), molder.DataBuffer.Select(v => (float)Math.Round(v, 3)));
            // The input bytes are still 200, so masking does not write into the caller's image.
            Assert.All(image.DataBuffer, b => Assert.Equal(200, b));
        }
    }
}
